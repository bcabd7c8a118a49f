using System;
using System.Collections.Generic;
using System.Collections;
using System.ComponentModel;
using System.Linq;

using System.Drawing;
using System.IO;
using System.Windows.Forms;
using LanveNor.Common;
using LanveNor.Main.MainProcess;
using LanveNor.Manager.FileIOManager;
using LanveNor.Manager.PreferenceManager;
using LanveNor.Ui.Common;
using LanveNor.Ui.Control;
using LanveNor.Ui.UiParts;
using LanveNor.Ui.Utilities;
using LanveNor.Ui.View;
using LanveNor;

namespace LanveNor.Ui.Forms
{
    /// <summary>保存ダイアログ画面クラス(追加情報編集)</summary>
    public class SaveImageDialogXE : SaveImageDialogBase
    {
        #region 定数宣言

        // ファイルタイプ設定値
        private const string SETTING_X3F = "0";
        /// <summary>
        /// setSaveDlgPreference writes the same "0"/"1"/"2" values for the file-type radios, and it
        /// reuses SETTING_AUTO and SETTING_X3F as the "1"/"0" stored for the X3F checkbox.
        /// </summary>
        private const string SETTING_AUTO = "1";
        private const string SETTING_CUSTOM = "2";

        #endregion

        /// <summary>
        /// Records which list the source radio buttons point at. soucFileCheck picks the starting
        /// value and each source handler overwrites it.
        /// </summary>
        private enum EmSource
        {
            ALL_SOURCE = 0,       //全て
            MARK_SOURCE = 1,      //マーク付け
            SELECT_SOURCE = 2,    //選択
        }

        /// <summary>
        /// The singleton is fetched in InitializeComponenSaveImageDialogMain. It supplies the
        /// custom colour and monochrome name lists, and it receives the preliminaryDeleteFile call
        /// after the mark tag is rewritten.
        /// </summary>
        private MainProcess m_mainProcess;                          // メインプロセス
        /// <summary>
        /// Supplies the item being edited, its check state and its list view, all three of which
        /// btnOk_Click reads.
        /// </summary>
        private X3IEditWindow m_xeWindow;                            // 追加情報編集画面

        /// <summary>
        /// Each list holds only items that passed the file-type test of createSaveItemList or
        /// createSaveMackItemList. The matching Int64 is the sum of their FileSize values and is
        /// only ever added to.
        /// </summary>
        private List<CtmListViewItem> m_saveAllItemList;         // 保存リスト(全て)
        private Int64 m_saveAllItemSize;                         // 保存リストサイズ(全て)
        private List<CtmListViewItem> m_saveMarkItemList;        // 保存リスト(マーク付け)
        private Int64 m_saveMarkItemSize;                        // 保存リストサイズ(マーク付け)
        /// <summary>
        /// btnOk_Click replaces this with a one-item list, and btnOk_ClickEvent empties it after
        /// saving. After a save, changeSppaGroupControl and the select handler therefore see an
        /// empty list.
        /// </summary>
        protected List<CtmListViewItem> m_saveSelectItemList = null; // 保存リスト(選択)
        private Int64 m_saveSelectItemSize;                      // 保存リストサイズ(選択)
        private EmSource m_source;                               // ソースファイル
        private Ifd m_ifd = new Ifd();                           // ifd
        /// <summary>
        /// Set by the file-type radio handlers and by SaveImageDialogMain_Load. getIfdSetting turns
        /// it into the Auto, Custom or RAW text tag.
        /// </summary>
        protected EmFilterMode m_filterMode = EmFilterMode.X3F_MODE;         // ファイルタイプ
        private IContainer components;
        /// <summary>ソース選択ボックス</summary>
        private CtmGroupBox ctmGroupBoxSource;
        /// <summary>選択部分</summary>
        private CtmRadioButton rdbSelectSave;
        /// <summary>マーク付け部分</summary>
        private CtmRadioButton rdbMarkSave;
        /// <summary>全て部分</summary>
        private CtmRadioButton rdbAllSave;
        /// <summary>ファイルタイプ選択ボックス</summary>
        private CtmGroupBox ctmGroupBox1;
        /// <summary>カスタムファイル</summary>
        private CtmRadioButton rdbCustomFile;
        /// <summary>オートファイル</summary>
        private CtmRadioButton rdbAutoFile;
        /// <summary>X3Fファイル</summary>
        private CtmRadioButton rdbX3fFile;
        /// <summary>カラー設定</summary>
        private CtmShadowLabel ctmShadowLabelColor;
        /// <summary>白黒設定テキスト</summary>
        private CtmShadowLabel ctmShadowLabelBW;
        /// <summary>カラーコンボボックス</summary>
        protected CtmComboBox ctmComboBoxColor;
        /// <summary>白黒コンボボックス</summary>
        protected CtmComboBox ctmComboBoxBw;
        /// <summary>SPPA出力方法の選択</summary>
        protected CtmSppaSelectorH ctmSppaSelectorH1;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="clv">クリックリストビュー</param>
        /// <param name="xeWindow">追加情報編集画面</param>
        public SaveImageDialogXE(CtmListView clv, X3IEditWindow xeWindow) : base(clv)
        {
            // The designer controls must exist before the base min/max setup and the event wiring
            // below touch them.
            InitializeComponent();
            this.initialzeMinMaxControl();//最大値最小値初期化

            this.InitializeComponenSaveImageDialogMain(clv);
            this.EnterKeyDown += new EnterKeyEventHandler(this.btnOk_Click);
            // Only direct children of the form are visited. Controls nested inside the group boxes
            // keep the tab settings the designer gave them.
            foreach (System.Windows.Forms.Control ctl in this.Controls)
            {
                ctl.TabIndex = 0;
                ctl.TabStop = false;
            }
            this.m_xeWindow = xeWindow;
            // This runs before SaveImageDialogMain_Load, so m_filterMode still holds its X3F_MODE
            // default and the file-type tag added here is "RAW".
            this.getIfdSetting(ref this.m_ifd);
        }
        /// <summary>
        /// [OK]ボタン押下イベント
        /// </summary>
        /// <param name="sender">オブジェクト</param>
        /// <param name="e">イベントデータ</param>
        private void btnOk_Click(object sender, EventArgs e)
        {
            // サムネイル復旧(追加情報編集で仮に書いたIFDの追加情報を、元の情報に戻す)
            m_saveSelectItemList = new List<CtmListViewItem>();
            // Whatever the source radio buttons showed, only the edit window's current item is
            // saved from here on. Index 0 below is that item.
            m_saveSelectItemList.Add(m_xeWindow.m_item);
            // The restore path runs only when the check state differs from the initial one and the
            // item is not locked. Otherwise control goes straight to storing settings and saving.
            if (m_xeWindow.isChangeCheckState() && !m_saveSelectItemList[0].Lock)
            {
                var prefenceValue = "Warning/ComposeFlagOverWriteAlert";
                var value = PreferenceManager.getSPhotoproXMLFileStringValue(prefenceValue);

                // The warning is shown only when this preference is exactly "1". Any other value,
                // including the "0" written when the user ticks the box, skips it and leaves
                // resultType as Yes, so the flags are restored without asking.
                var isNoShow = (value.Equals("1")) ? true : false;

                var resultType = DialogResult.Yes;
                if (isNoShow)
                {
                    // The warning is modal, and the main window's isShowDialog flag is true only
                    // while it is open.
                    MessageBoxDialogWarningSingular dlg
                        = new MessageBoxDialogWarningSingular(StringTextEnums.E_STR_MSGDLG_WARN_X3I_COMP_FLAG.ToString());

                    dlg.lblDialogMessageLocation = new Point(0, 43);
                    dlg.lblDialogMessageTextAlign = System.Windows.Forms.HorizontalAlignment.Center;
                    MainWindow.GetInstance().isShowDialog = true;
                    resultType = dlg.ShowDialog();
                    MainWindow.GetInstance().isShowDialog = false;
                    // Ticking the box writes "0" to both this warning key and the general warning
                    // key.
                    var noDisplayWarningChecked = dlg.ctmCheckBoxNoDisplayWarning.Checked;
                    if (noDisplayWarningChecked)
                    {
                        
                        PreferenceManager.setSPhotoproXMLFileValue("Warning/ComposeFlagOverWriteAlert", "0", true);

                        var modePreferenceKey = "Preference/AllWarning";
                        PreferenceManager.setSPhotoproXMLFileValue(modePreferenceKey, "0", true);  
                    }
                }
                    
                // Any answer other than Yes skips the restore but still falls through to storing
                // settings and saving below.
                if (resultType == System.Windows.Forms.DialogResult.Yes)
                {
                    // サムネイル復旧
                    EmReturn emReturn = EmReturn.OK;
                    uint checkBitValue = 0;
                    uint markBitValue = 0;
                    var fileInfo = m_saveSelectItemList[0].imageFileInfoItem.imageFileInfo;
                    // A failed read returns before setSaveDlgPreference and the save, so the
                    // dialog stays open.
                    emReturn = fileInfo.getTagValue(EmTagID.TAG_HEAD_MARK_BITS, ref checkBitValue);
                    if ((int)emReturn == (int)EmReturn.NG)
                    {
                        LanveNorUtility.LogDebug("getTagValue error:TAG_HEAD_MARK_BITS");
                        return;
                    }
                    // The low two bits of the stored value are kept, and the check state is
                    // shifted above them. Example: a stored 11 (binary 1011) with check state 5
                    // gives (5 << 2) | 3 = 23.
                    markBitValue = (checkBitValue & 3u);

                    uint newTagValue = ((uint)m_xeWindow.getCheckedState() << 2) | markBitValue;
                    // The one-tag IFD is written into the edited file's X3I info. A write failure
                    // also returns with the dialog still open.
                    Ifd ifd = BusinessLogic.SetIfdTagHead((uint)EmTagID.TAG_HEAD_MARK_BITS, newTagValue);
                    var fillex3i = new FileIOX3ifileInfo();
                    emReturn = fillex3i.writeX3iInfo(m_xeWindow.m_item.imageFileInfoItem.imageFileInfo, ifd);
                    if ((int)emReturn == (int)EmReturn.NG)
                    {
                        LanveNorUtility.LogDebug("writeX3iInfo error:TAG_HEAD_MARK_BITS");
                        return;
                    }
                    // Copies each item's Checked into InitialChecked across the whole edit-window
                    // list view, so the current marks become the initial ones.
                    var counter = m_xeWindow.getCtmListView.Items.Count();
                    for (int index = 0; index < counter; index++)
                    {

                        m_xeWindow.getCtmListView.Items[index].InitialChecked = m_xeWindow.getCtmListView.Items[index].Checked;
                    }
                    // Called with the edited item's file name, only after its tag was written
                    // successfully.
                    m_mainProcess.preliminaryDeleteFile(m_xeWindow.m_item.imageFileInfoItem.imageFileInfo.FileName);
                }

            }
            // Settings are stored before the folder check, so they are kept even when
            // btnOk_ClickEvent refuses a missing folder.
            this.setSaveDlgPreference();
            // 保存
            if (this.btnOk_ClickEvent())
            {
                // The dialog closes only when the save ran. A missing folder leaves it open for
                // another try.
                this.Close();
            }
        }

        /// <summary>
        /// 実行時の情報を環境設定ファイルに格納する。
        /// </summary>
        protected override void setSaveDlgPreference()
        {
            // After the base settings, the combos are stored by their selected item's text rather
            // than by index.
            base.setSaveDlgPreference();

            PreferenceManager.setSPhotoproXMLFileValue("SaveDlg/SettingName", ctmComboBoxColor.SelectedItem.ToString(), true);

            // フィルタコードの保存
            PreferenceManager.setSPhotoproXMLFileValue("SaveDlg/SettingBWName", ctmComboBoxBw.SelectedItem.ToString(), true);

            // RB設定保存処理
            int settingRB = 0;
            // If none of the three radios is checked, the stored value stays 0, the same as the
            // X3F choice.
            if (rdbX3fFile.Checked)
            {
                settingRB = 0;
            }
            else if (rdbAutoFile.Checked)
            {
                settingRB = 1;
            }
            else if (rdbCustomFile.Checked)
            {
                settingRB = 2;
            }
            // The values 0, 1 and 2 match SETTING_X3F, SETTING_AUTO and SETTING_CUSTOM.
            PreferenceManager.setSPhotoproXMLFileValue("SaveDlg/SettingRB", settingRB.ToString(), true);

            // A disabled checkbox (X3F file type) leaves the stored value as it was. Otherwise the
            // code stores "1" when the box is ticked and "0" when it is not.
            if (ckbX3fSetting.Enabled)
            {
                PreferenceManager.setSPhotoproXMLFileValue("SaveDlg/ChkX3F", ckbX3fSetting.Checked ? SETTING_AUTO : SETTING_X3F, true);
            }

            // The SPPA group is stored only while the selector is enabled, as the enum's integer
            // value. btnOk_ClickEvent stores it again after saving, whatever the selector's state.
            if (ctmSppaSelectorH1.Enabled)
            {     // SPPAグループを優先　
                int apd = (int)ctmSppaSelectorH1.eSelectedGroup;
                PreferenceManager.setSPhotoproXMLFileValue("SaveDlg/SppaSelectGroup", apd.ToString(), true);
            }

        }

        /// <summary>
        /// 画像フォーカスが全てファイルラジオボタン変更時にファイルサイズを変更する。
        /// </summary>
        /// <param name="sender">イベント送信元</param>
        /// <param name="e">イベント情報を格納したオブジェクト。</param>
        private void CtmAllSaveRadioButton_evtHandlerChangeValue(object sender, Control.CtmRadioButton.CtmRadioButtonEventArgs e)
        {
            // Each source handler sets m_source, shows the chosen list's megapixel text and
            // repaints the label at once. It then re-checks the super-high size entry and the SPPA
            // selector.
            m_source = EmSource.ALL_SOURCE;
            lblIfSourcesizeText.Text = BusinessLogic.GetImageSizeMP(m_saveAllItemList);
            this.lblIfSourcesizeText.Refresh();
            updateSizeList(m_saveAllItemList); //SHI画素数判定
            this.changeSppaGroupControl();
        }

        /// <summary>
        /// 画像フォーカスがマーク付けラジオボタン変更時にファイルサイズを変更する。
        /// </summary>
        /// <param name="sender">イベント送信元</param>
        /// <param name="e">イベント情報を格納したオブジェクト。</param>
        private void CtmMarkSaveRadioButton_evtHandlerChangeValue(object sender, Control.CtmRadioButton.CtmRadioButtonEventArgs e)
        {
            // Same steps as the All handler, using the marked list.
            m_source = EmSource.MARK_SOURCE;
            lblIfSourcesizeText.Text = BusinessLogic.GetImageSizeMP(m_saveMarkItemList);
            this.lblIfSourcesizeText.Refresh();
            updateSizeList(m_saveMarkItemList); //SHI画素数判定
            this.changeSppaGroupControl();
        }

        /// <summary>
        /// 画像フォーカスが選択ラジオボタン変更時にファイルサイズを変更する。
        /// </summary>
        /// <param name="sender">イベント送信元</param>
        /// <param name="e">イベント情報を格納したオブジェクト。</param>
        private void CtmSelectSaveRadioButton_evtHandlerChangeValue(object sender, Control.CtmRadioButton.CtmRadioButtonEventArgs e)
        {
            // Uses whatever m_saveSelectItemList holds at that moment. After btnOk_Click that is
            // the edit window's one item.
            m_source = EmSource.SELECT_SOURCE;
            lblIfSourcesizeText.Text = BusinessLogic.GetImageSizeMP(m_saveSelectItemList);
            this.lblIfSourcesizeText.Refresh();
            updateSizeList(m_saveSelectItemList); //SHI画素数判定
            this.changeSppaGroupControl();

        }


        /// <summary>
        /// X3Fファイルラジオボタン変更時に、フィルタコードコンボボックスを使用不可にする。
        /// </summary>
        /// <param name="sender">イベント送信元</param>
        /// <param name="e">イベント情報を格納したオブジェクト。</param>
        private void CtmX3fFileRadioButton_evtHandlerChangeValue(object sender, Control.CtmRadioButton.CtmRadioButtonEventArgs e)
        {
            // X3F output disables both custom combos and the X3F checkbox. If the checkbox was
            // enabled, disabling it raises EnabledChanged, which re-runs changeSppaGroupControl.
            m_filterMode = EmFilterMode.X3F_MODE;
            ckbX3fSetting.Enabled = false;
            ckbX3fSetting.ForeColor = System.Drawing.Color.Gray;
            ctmComboBoxColor.Enabled = false;
            ctmComboBoxBw.Enabled = false;
            ckbX3fSetting.Refresh();
        }

        /// <summary>
        /// オートファイルラジオボタン変更時に、フィルタコードコンボボックスを使用不可にする。
        /// </summary>
        /// <param name="sender">イベント送信元</param>
        /// <param name="e">イベント情報を格納したオブジェクト。</param>
        private void CtmAutoFileRadioButton_evtHandlerChangeValue(object sender, Control.CtmRadioButton.CtmRadioButtonEventArgs e)
        {
            // Auto mode enables the X3F checkbox but keeps the custom colour and monochrome combos
            // disabled.
            this.m_filterMode = EmFilterMode.AUTO_MODE;
            ckbX3fSetting.Enabled = true;
            ckbX3fSetting.ForeColor = Color.White;
            this.ctmComboBoxColor.Enabled = false;
            this.ctmComboBoxBw.Enabled = false;
            ckbX3fSetting.Refresh();
        }

        /// <summary>
        /// カスタムファイルラジオボタン変更時に、フィルタコードコンボボックスを使用可にする。
        /// </summary>
        /// <param name="sender">イベント送信元</param>
        /// <param name="e">イベント情報を格納したオブジェクト。</param>
        private void CtmCustomFileRadioButton_evtHandlerChangeValue(object sender, Control.CtmRadioButton.CtmRadioButtonEventArgs e)
        {
            // Custom is the only mode that enables both combos as well as the X3F checkbox.
            this.m_filterMode = EmFilterMode.CUSTOM_MODE;
            ckbX3fSetting.Enabled = true;
            ckbX3fSetting.ForeColor = Color.White;
            this.ctmComboBoxColor.Enabled = true;
            this.ctmComboBoxBw.Enabled = true;
            ckbX3fSetting.Refresh();
        }

        /// <summary>
        /// Ticking or clearing the checkbox can switch X3F output on or off, so the SPPA selector
        /// is re-evaluated.
        /// </summary>
        private void ckbX3fSetting_CheckedChanged(object sender, CtmCheckBox.CheckBoxEventArgs e)
        {
            this.changeSppaGroupControl();
        }

        /// <summary>
        /// The SPPA rule counts the checkbox only while it is enabled, so an enable change needs
        /// the same re-check.
        /// </summary>
        private void ckbX3fSetting_EnabledChanged(object sender, System.EventArgs e)
        {
            this.changeSppaGroupControl();
        }

        #region コンポーネント デザイナーで生成されたコード
        /// <summary>
        /// 使用されているリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースを破棄する場合は true を指定し、その他の場合は false を指定します。</param>
        protected override void Dispose(bool disposing)
        {
            // The designer container is disposed only on an explicit dispose; base disposal runs
            // in both cases.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// デザイナー サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディターで変更しないでください。
        /// </summary>
        protected void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(SaveImageDialogMain));
            this.ctmGroupBoxSource = new LanveNor.Ui.Control.CtmGroupBox();
            this.rdbSelectSave = new LanveNor.Ui.Control.CtmRadioButton();
            this.rdbMarkSave = new LanveNor.Ui.Control.CtmRadioButton();
            this.rdbAllSave = new LanveNor.Ui.Control.CtmRadioButton();
            this.ctmGroupBox1 = new LanveNor.Ui.Control.CtmGroupBox();
            this.rdbCustomFile = new LanveNor.Ui.Control.CtmRadioButton();
            this.rdbAutoFile = new LanveNor.Ui.Control.CtmRadioButton();
            this.rdbX3fFile = new LanveNor.Ui.Control.CtmRadioButton();
            this.ctmShadowLabelColor = new LanveNor.Ui.Control.CtmShadowLabel();
            this.ctmShadowLabelBW = new LanveNor.Ui.Control.CtmShadowLabel();
            this.ctmComboBoxColor = new LanveNor.Ui.Control.CtmComboBox();
            this.ctmComboBoxBw = new LanveNor.Ui.Control.CtmComboBox();
            this.ctmSppaSelectorH1 = new LanveNor.Ui.UiParts.CtmSppaSelectorH();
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
            this.ckbX3fSetting.Font = new Font("Verdana", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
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
            this.btnChoose.FlatAppearance.BorderSize = ((byte)(0));
            this.btnChoose.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.btnChoose.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnChoose.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            // 
            // btnOk
            // 
            this.btnOk.FlatAppearance.BorderSize = ((byte)(0));
            this.btnOk.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.btnOk.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnOk.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnOk.Location = new System.Drawing.Point(97, 499);
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.FlatAppearance.BorderSize = ((byte)(0));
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
            this.rdbSelectSave.usItemNo = ((byte)(0));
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
            this.rdbMarkSave.usItemNo = ((byte)(0));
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
            this.rdbAllSave.usItemNo = ((byte)(0));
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
            this.rdbCustomFile.usItemNo = ((byte)(0));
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
            this.rdbAutoFile.usItemNo = ((byte)(0));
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
            this.rdbX3fFile.usItemNo = ((byte)(0));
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
            this.ctmComboBoxColor.eIconSize = LanveNor.Ui.Common.ECharIconSize.E_CHARICON_SIZE_NORMAL;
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
            this.ctmComboBoxBw.eIconSize = LanveNor.Ui.Common.ECharIconSize.E_CHARICON_SIZE_NORMAL;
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
            this.ctmSppaSelectorH1.eSelectedGroup = LanveNor.Common.E_SPPA_SELECT_GROUP.E_SPPA_LAST_STG;
            this.ctmSppaSelectorH1.Location = new System.Drawing.Point(154, 154);
            this.ctmSppaSelectorH1.Name = "ctmSppaSelectorH1";
            this.ctmSppaSelectorH1.Size = new System.Drawing.Size(211, 36);
            this.ctmSppaSelectorH1.TabIndex = 30;
            // 
            // SaveImageDialogXE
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
        #endregion

        #region Event Handler

        /// <summary>
        /// 保存ダイアログの初期化を行う。
        /// </summary>
        /// <param name="clv">クリックリストビュー</param>
        private void InitializeComponenSaveImageDialogMain(CtmListView clv)
        {
            // メインプロセスのインスタンス取得
            this.m_mainProcess = MainProcess.getInstance();
            // The three lists start empty here. soucFileCheck fills them once, from
            // SaveImageDialogMain_Load.
            this.m_clv = clv;
            m_saveAllItemList = new List<CtmListViewItem>();
            m_saveMarkItemList = new List<CtmListViewItem>();
            m_saveSelectItemList = new List<CtmListViewItem>();

            // These handlers are attached after InitializeComponent, so the designer's Checked =
            // false assignments never reach them.
            this.rdbAllSave.evtHandlerChangeValue += CtmAllSaveRadioButton_evtHandlerChangeValue;
            this.rdbMarkSave.evtHandlerChangeValue += CtmMarkSaveRadioButton_evtHandlerChangeValue;
            this.rdbSelectSave.evtHandlerChangeValue += CtmSelectSaveRadioButton_evtHandlerChangeValue;
            this.rdbX3fFile.evtHandlerChangeValue += CtmX3fFileRadioButton_evtHandlerChangeValue;
            this.rdbAutoFile.evtHandlerChangeValue += CtmAutoFileRadioButton_evtHandlerChangeValue;
            this.rdbCustomFile.evtHandlerChangeValue += CtmCustomFileRadioButton_evtHandlerChangeValue;
            this.ckbX3fSetting.CheckedChanged += ckbX3fSetting_CheckedChanged;
            this.ckbX3fSetting.EnabledChanged += ckbX3fSetting_EnabledChanged;
            // The path box takes the radio buttons' font family but keeps its own size.
            this.txbChoose.Font = new Font(rdbSelectSave.Font.Name, this.txbChoose.Font.Size);
        }

        /// <summary>
        /// Runs on form load. It builds the save lists, clears and disables the three source
        /// radios, and restores the stored file type, combo selections, X3F checkbox and SPPA
        /// group. It finishes with the SPPA and super-high checks.
        /// </summary>
        protected void SaveImageDialogMain_Load(object sender, EventArgs e)
        {
            m_source = soucFileCheck();
            rdbAllSave.Checked = false;
            rdbMarkSave.Checked = false;
            rdbSelectSave.Checked = false;

            rdbAllSave.Enabled = false;
            rdbMarkSave.Enabled = false;
            rdbSelectSave.Enabled = false;

            // The label is set before the empty check, so it is filled even when nothing is
            // saveable.
            lblIfSourcesizeText.Text = BusinessLogic.GetImageSizeMP(m_saveSelectItemList);

            // With nothing saveable in the list view, the method stops here. The file-type radios,
            // combos and SPPA selector are left as the designer set them, and the combos stay
            // empty.
            if (m_saveAllItemList.Count == 0)
            {
                return;
            }
            // All three candidate paths start as the first saveable item's FilePath. They are all
            // replaced by the last used folder when that folder exists and the save-place setting
            // is not "0".
            String allPath = m_saveAllItemList[0].FilePath;
            String markPath = m_saveAllItemList[0].FilePath;
            String selectPath = m_saveAllItemList[0].FilePath;

            this.txbChoose.Text = "";

            // 保存先の設定　初期index
            if (m_stgSavePlace != "0")
            {
                string savePathTemp = PreferenceManager.getSPhotoproXMLFileStringValue("SaveDlg/LastDirPath");
                if (savePathTemp != "" && Directory.Exists(savePathTemp))
                {
                    allPath = savePathTemp;
                    markPath = savePathTemp;
                    selectPath = savePathTemp;
                }
            }

            // 画像ファイルの持ち方を、全て・マーク付け・選択で検出する
            if (m_saveAllItemSize > 0)
            {
                // The count and total size are appended to the All label, and the path box
                // receives the chosen path.
                rdbAllSave.Text = rdbAllSave.Text + BusinessLogic.GetImagesCountAndTotalSizeString(m_saveAllItemList, true);
                this.txbChoose.Text = allPath;
            }
            if (rdbMarkSave.Enabled && m_saveMarkItemSize > 0)
            {
                rdbMarkSave.Text = rdbMarkSave.Text + BusinessLogic.GetImagesCountAndTotalSizeString(m_saveMarkItemList, true);
                this.txbChoose.Text = markPath;
            }
            if (rdbSelectSave.Enabled && m_saveSelectItemSize > 0)
            {
                rdbSelectSave.Text = rdbSelectSave.Text + BusinessLogic.GetImagesCountAndTotalSizeString(m_saveSelectItemList, true);
                this.txbChoose.Text = selectPath;
            }

            // 前回実行時の保存ダイアログの実施結果を保持
            if (this.txbChoose.Text != "")
            {
                // An empty path box leaves m_lastDirPath unchanged.
                m_lastDirPath = this.txbChoose.Text;
            }

            // The stored radio choice restores the same control states the file-type handlers set.
            // X3F disables both combos and the checkbox, Auto enables only the checkbox, and any
            // other value falls through to Custom.
            if (m_stSettingRb == SETTING_X3F)
            {
                rdbX3fFile.Checked = true;
                //RAWファイルなので無視
                this.m_filterMode = EmFilterMode.X3F_MODE;
                this.ctmComboBoxColor.Enabled = false;
                this.ctmComboBoxBw.Enabled = false;
                ckbX3fSetting.Enabled = false;
                ckbX3fSetting.ForeColor = System.Drawing.Color.Gray;
            }
            else if (m_stSettingRb == SETTING_AUTO)
            {
                rdbAutoFile.Checked = true;
                this.m_filterMode = EmFilterMode.AUTO_MODE;
                //orig filterはなし
                this.ctmComboBoxColor.Enabled = false;
                this.ctmComboBoxBw.Enabled = false;
                this.ckbX3fSetting.Enabled = true;
                this.ckbX3fSetting.ForeColor = System.Drawing.Color.White;
            }
            else
            {
                rdbCustomFile.Checked = true;
                this.m_filterMode = EmFilterMode.CUSTOM_MODE;
                //orig filter あり
                this.ctmComboBoxColor.Enabled = true;
                this.ctmComboBoxBw.Enabled = true;
                this.ckbX3fSetting.Enabled = true;
                this.ckbX3fSetting.ForeColor = System.Drawing.Color.White;
            }
            //[カラー][白黒]とも同じ処理でデータのセットアップを行う
            string strOrigNameId = StringTextEnums.E_STR_COMMON_SETTING_ORIGINAL.ToString();
            // The original entry takes its colour, font and text from the string table when an
            // entry exists; without one, the enum name itself is the text. The monochrome combo
            // copies the same colour and font below.
            StringTxtData cStrOrigNameColorText = Utility.GetStringTxt4Control(strOrigNameId);
            string strOrigNameColor = strOrigNameId;

            // カスタムデータの設定(カラー)
            this.ctmComboBoxColor.Items.Clear();
            if (cStrOrigNameColorText != null)
            {
                this.ctmComboBoxColor.ForeColor = cStrOrigNameColorText.StringColor;
                if (cStrOrigNameColorText.StringFont != null)
                {
                    this.ctmComboBoxColor.Font = cStrOrigNameColorText.StringFont;
                }
                if (cStrOrigNameColorText.Text != null)
                {
                    strOrigNameColor = cStrOrigNameColorText.Text;
                }
            }

            // 配列にオリジナルカラーを追加
            this.ctmComboBoxColor.Items.Add(strOrigNameColor);

            // 配列にカラーオリジナル名を追加
            List<string> colorNameList = this.m_mainProcess.customAdjust.getColorNameList();
            // 前回のコンボボックスのカラーファイル取得
            int colorSelectIndex = 0;
            // Index 0 is the original entry, so list names are counted from 1. Example: names A
            // and B with stored name B give index 2. With no match the index stays 0, and with
            // repeated names the last match wins.
            int colorCommbocleaIndex = 1;
            foreach (String colorItem in colorNameList)
            {
                this.ctmComboBoxColor.Items.Add(colorItem);
                if ((!string.IsNullOrEmpty(m_stSettingName)) && (colorItem == m_stSettingName))
                {
                    colorSelectIndex = colorCommbocleaIndex;
                }
                colorCommbocleaIndex++;
            }
            if (this.ctmComboBoxColor.Items.Count >= 1)
            {
                this.ctmComboBoxColor.SelectedIndex = colorSelectIndex;
            }

            // カスタムデータの設定(白黒)
            this.ctmComboBoxBw.Items.Clear();
            this.ctmComboBoxBw.ForeColor = this.ctmComboBoxColor.ForeColor;
            this.ctmComboBoxBw.Font = this.ctmComboBoxColor.Font;

            // 配列に白黒オリジナルを追加
            this.ctmComboBoxBw.Items.Add(strOrigNameColor);

            // 配列に白黒オリジナル名を追加
            List<string> bwNameList = this.m_mainProcess.customAdjust.getBWNameList();
            // 前回のコンボボックスの白黒ファイル取得
            int bwSelectIndex = 0;
            // Same numbering as the colour combo, matched against the stored monochrome name.
            int bwCommbocleaIndex = 1;
            foreach (String bwItem in bwNameList)
            {
                this.ctmComboBoxBw.Items.Add(bwItem);
                if ((!string.IsNullOrEmpty(m_stSettingBWName)) && (bwItem == m_stSettingBWName))
                {
                    bwSelectIndex = bwCommbocleaIndex;
                }
                bwCommbocleaIndex++;
            }
            if (this.ctmComboBoxBw.Items.Count >= 1)
            {
                this.ctmComboBoxBw.SelectedIndex = bwSelectIndex;
            }

            // 前回のX3Fチェックボックスの値を取得
            if ("1" == m_stChkX3b)
            {
                // Only "1" ticks the box, and the resulting CheckedChanged re-runs
                // changeSppaGroupControl. Any other value leaves the box as it is.
                ckbX3fSetting.Checked = true;
            }

            //SPPA処理関連
            this.ctmSppaSelectorH1.bLastSetting = true; // マイ設定からの読み込み指示
            // A value that fails to parse becomes 0. The integer is cast to the enum without a
            // range check.
            int appSelectGroup = 0;
            int.TryParse(m_stSppaApd, out appSelectGroup);
            this.ctmSppaSelectorH1.eSelectedGroup = (E_SPPA_SELECT_GROUP)appSelectGroup;

            // The SPPA check runs last, after the radio, checkbox and SPPA values are in place,
            // because its result depends on all of them. The size check always uses the All list,
            // whatever the starting source.
            this.changeSppaGroupControl();
            updateSizeList(m_saveAllItemList); //SHI画素数判定

        }

        /// <summary>
        /// Priority: selected beats marked, and marked beats all. If the selection contains nothing
        /// saveable, the result falls back to All, not Marked.
        /// </summary>
        private EmSource soucFileCheck()
        {
            EmSource emSorce = EmSource.ALL_SOURCE;

            //全てのファイルを確認
            CtmListView.CtmListViewItemCollection ctmListViewItemCollection = m_clv.Items;
            CtmListView.CtmListViewSelectedItemCollection ctmListViewAdjustmentItemCollection = m_clv.SelectedItems;
            // Both the All and Marked lists are built from the full item collection before any
            // source is chosen.
            this.createSaveItemList(ctmListViewItemCollection, m_saveAllItemList, ref m_saveAllItemSize);
            this.createSaveMackItemList(ctmListViewItemCollection);
            //マーク付けを確認
            if (m_saveMarkItemList.Count > 0)
            {
                if (emSorce != EmSource.SELECT_SOURCE)
                {
                    emSorce = EmSource.MARK_SOURCE;
                }
            }
            else
            {
                rdbMarkSave.Enabled = false;
            }
            //選択ファイルを確認
            if (ctmListViewAdjustmentItemCollection.Count > 0)
            {
                emSorce = EmSource.SELECT_SOURCE;
                // The selected collection is copied into a list so it can be passed as an IList.
                this.createSaveItemList(new List<CtmListViewItem>(ctmListViewAdjustmentItemCollection), m_saveSelectItemList, ref m_saveSelectItemSize);

                if (m_saveSelectItemList.Count == 0)
                {
                    rdbSelectSave.Enabled = false;
                    emSorce = EmSource.ALL_SOURCE;
                }
            }
            else
            {
                rdbSelectSave.Enabled = false;
            }

            return emSorce;
        }

        /// <summary>
        /// Appends matching items to saveItemList and adds their FileSize to size. Neither is
        /// cleared first, so the caller supplies the starting state.
        /// </summary>
        private void createSaveItemList(IList<CtmListViewItem> ctmListViewItemCollection, List<CtmListViewItem> saveItemList, ref Int64 size)
        {
            foreach (CtmListViewItem ctmListViewItem in ctmListViewItemCollection)
            {
                // TIFF files count only when IsDortanexImage is set, while X3F files always count.
                if (((EmFileType.TIFF == ctmListViewItem.imageFileInfoItem.imageFileInfo.FileType)
                     && ctmListViewItem.imageFileInfoItem.imageFileInfo.IsDortanexImage) ||
                        EmFileType.FOVb == ctmListViewItem.imageFileInfoItem.imageFileInfo.FileType)
                {
                    saveItemList.Add(ctmListViewItem);
                    size = size + ctmListViewItem.FileSize;
                }
            }
        }

        /// <summary>
        /// Any TIFF qualifies here without the IsDortanexImage test. An item joins the marked list
        /// only when its mark value can be read and bit 0 is set. Example: a value of 6 (binary
        /// 110) is skipped, and 5 (binary 101) is kept.
        /// </summary>
        private void createSaveMackItemList(IList<CtmListViewItem> ctmListViewItemCollection)
        {
            uint markBit = 0;
            foreach (CtmListViewItem ctmListViewItem in ctmListViewItemCollection)
            {
                if (EmFileType.TIFF == ctmListViewItem.imageFileInfoItem.imageFileInfo.FileType
                ||
                    EmFileType.FOVb == ctmListViewItem.imageFileInfoItem.imageFileInfo.FileType
                )
                {
                    if (FileIOUtility.getFileTagMarkValue(ctmListViewItem.imageFileInfoItem.imageFileInfo, ref markBit) &&
                        (markBit & 1u) != 0)
                    {
                        m_saveMarkItemList.Add(ctmListViewItem);
                        m_saveMarkItemSize += ctmListViewItem.FileSize;
                    }
                }
            }
        }

        /// <summary>IFD情報を取得</summary>
        /// <param name="ifd">IFD情報</param>
        protected override void getIfdSetting(ref Ifd ifd)
        {
            // 前処理
            base.getIfdSetting(ref ifd);

            // ファイルタイプ
            IfdEntry ifdEntry = new IfdEntry();
            // A mode outside the three cases leaves fileType null, and no file-type tag is added.
            string fileType = null;
            switch (this.m_filterMode)
            {
                case EmFilterMode.AUTO_MODE:
                    fileType = "Auto";
                    break;
                case EmFilterMode.CUSTOM_MODE:
                    fileType = "Custom";
                    break;
                case EmFilterMode.X3F_MODE:
                    fileType = "RAW";
                    break;
                default:
                    break;
            }
            if (!string.IsNullOrEmpty(fileType))
            {
                BusinessLogic.AddIfdEntryAscii(ifd, EmTagID.TAG_PPSETTINGMODE, fileType);
            }
        }

        /// <summary>
        /// Returns false only when the target folder is missing, before anything is saved.
        /// Otherwise it hides the dialog, runs the modal progress save, stores the results and
        /// returns true.
        /// </summary>
        protected bool btnOk_ClickEvent()
        {
            // 選択アイテムリスト
            List<CtmListViewItem> list = this.m_saveSelectItemList;

            // Becomes true only when the X3F checkbox is enabled and ticked. It travels to the
            // progress dialog together with the X3F tag.
            bool addDynamicEditTag = false;
            //IFD初期化
            this.getIfdSetting(ref this.m_ifd);
            IfdEntry entry = new IfdEntry();

            //X3F出力設定
            if (ckbX3fSetting.Enabled && ckbX3fSetting.Checked)
            {
                addDynamicEditTag = true;
                ((List<object>)entry.Value).Add((ushort)1);
                entry.fieldType = EmFieldType.SHORT;
                entry.tagId = (uint)EmTagID.TAG_PRM_SAVE_X3F;
                this.m_ifd.addEntry(entry);
            }

            ushort tmpCopyrightSave_ON = 0;
            if (CommonPreference.bCopyrightSave == true)
            {
                tmpCopyrightSave_ON = 1;
            }
            entry = new IfdEntry();
            ((List<object>)entry.Value).Add(tmpCopyrightSave_ON);
            entry.fieldType = EmFieldType.SHORT;
            entry.tagId = (uint)EmTagID.TAG_PRM_SAVE_COPYRIGHT;
            this.m_ifd.addEntry(entry);

            //保存ディレクトリが存在しないときはメッセージを表示して中断
            if (!Directory.Exists(txbChoose.Text))
            {
                var dlg = new MessageBoxDialogOK(StringTextEnums.E_STR_MSGDLG_INFO_SAVEDLG_NOT_FOLDER.ToString(), null);
                dlg.ShowDialog();
                dlg.Dispose();
                return false;
            }
            // The dialog is hidden for the save and stays hidden; btnOk_Click closes it once true
            // comes back.
            this.Hide();
            //保存 (ダイアログ画面表示)
            LanveNorUtility.LogDebug("+++SaveStart");
            string savePath = this.txbChoose.Text;
            m_lastDirPath = savePath;
            // The combos' SelectedText and the SPPA group are passed whatever the file type. This
            // dialog's owner also becomes the progress dialog's owner.
            ProgressStatusDialogSaveImage psd = new ProgressStatusDialogSaveImage(list, savePath, this.m_ifd, m_filterMode, m_extension, addDynamicEditTag, null, null, this.ctmComboBoxColor.SelectedText, this.ctmComboBoxBw.SelectedText,
                false, null,
            this.ctmSppaSelectorH1.eSelectedGroup, null,
                E_RPProgressStatusDialogSave.E_RP_PROGRESS_STATUS_DIALOG_SAVE_NORMAL,
                this.Owner); 
            MainWindow.GetInstance().isShowDialog = true;
            // The call blocks until the progress dialog closes, and isShowDialog is true only
            // during that time.
            psd.ShowDialog(this);
            psd.Dispose();
            MainWindow.GetInstance().isShowDialog = false;
            LanveNorUtility.LogDebug("+++SaveEnd");

            // 実施結果を環境設定に保管
            PreferenceManager.setSPhotoproXMLFileValue("SaveDlg/LastDirPath", this.txbChoose.Text, true);
            // These values are stored only after the progress dialog has closed.
            PreferenceManager.setSPhotoproXMLFileValue("SaveDlg/SppaSelectGroup", ((int)this.ctmSppaSelectorH1.eSelectedGroup).ToString(), true);
            PreferenceManager.setSPhotoproXMLFileValue("SaveDlg/JPEG", this.ctmMultiSliderJpegQuality.SliderValue.ToString(), true);

            // This empties m_saveSelectItemList itself, because list refers to the same object.
            list.Clear();
            this.DialogResult = DialogResult.OK;
            // 保存ダイアログ終了
            return true;
        }

        /// <summary>
        /// The selector is enabled only when output is X3F, through the X3F radio or an enabled,
        /// ticked X3F checkbox. Even then, some item in m_saveSelectItemList must have version
        /// 262144 or higher or be FOVb. An empty list leaves it disabled.
        /// </summary>
        private void changeSppaGroupControl()
        {
            // X3F以外では、以下ルーチンをスキップする
            if ((this.rdbX3fFile.Checked == false) && !(this.ckbX3fSetting.Enabled && this.ckbX3fSetting.Checked))
            {
                this.ctmSppaSelectorH1.Enabled = false;
                return;
            }

            List<CtmListViewItem> list = this.m_saveSelectItemList;

            // 一つでもVersionV2以上、またはX3Fファイルがある場合は切り替え可に
            if( this.ctmSppaSelectorH1.Enabled == true)
            {
                // The selector is cleared first so that the loop alone decides. The first
                // qualifying item ends the scan.
                this.ctmSppaSelectorH1.Enabled = false;
            }
            for (int i = 0; i < list.Count; i++)
            {
                if (262144u <= list[i].imageFileInfoItem.imageFileInfo.version)
                {
                    this.ctmSppaSelectorH1.Enabled = true;
                    break;
                }
                else if (EmFileType.FOVb == list[i].imageFileInfoItem.imageFileInfo.FileType)
                {
                    this.ctmSppaSelectorH1.Enabled = true;
                    break;
                }
            }
            
            return;
        }

        /// <summary>
        /// Adds the super-high size entry when some item has version 262144 or higher, or is FOVb,
        /// and its resolution tag reads "HI". Otherwise the entry is removed, which is also what
        /// happens on an empty list.
        /// </summary>
        private void updateSizeList(List<CtmListViewItem> items)
        {
            bool valid = false;

            foreach (var item in items)
            {
                String strValue = null;
                EmReturn emRet;
                if (EmFileType.FOVi == item.imageFileInfoItem.imageFileInfo.FileType)
                {
                    // As the browse window's save dialog reads it: an X3I from its first frame, a
                    // frame or another file from its own tags.
                    emRet = item.imageFileInfoItem.imageFileInfo.x3fDataList[0].IfdInfo.getTagValue(EmTagID.TAG_PROP_RESOLUTION, ref strValue);
                }
                else
                {
                    emRet = item.imageFileInfoItem.imageFileInfo.getTagValue(EmTagID.TAG_PROP_RESOLUTION, ref strValue);
                }

                if (262144u <= item.imageFileInfoItem.imageFileInfo.version ||
                        EmFileType.FOVb == item.imageFileInfoItem.imageFileInfo.FileType)
                {
                    // A failed tag read never counts, even when the version or type qualifies.
                    if (EmReturn.OK == emRet && "HI" == strValue)
                    {
                        valid = true;
                    }
                }

                if (valid == true)
                {
                    break;
                }
            }

            if (valid == true)
            {
                addSHI();
            }
            else
            {
                removeSHI();
            }
        }

        /// <summary>
        /// The entry is matched by its localized text, and nothing happens when the string table
        /// lacks that text. An entry already present is not added a second time.
        /// </summary>
        private void addSHI()
        {
            bool find = false;
            string strText = "";
            StringTxtData cStrFinalTxt = Utility.GetStringTxt4Control(StringTextEnums.E_STR_SAVEDLG_OP_SUPERHI.ToString());
            if (cStrFinalTxt != null)
            {
                strText = cStrFinalTxt.Text;

                foreach (string item in ctmComboBoxOutputImageSize.ListItem)
                {
                    if (item.Equals(strText))
                    {
                        find = true;
                        break;
                    }
                }

                if (find == false)
                {
                    ctmComboBoxOutputImageSize.CtmAdd<ESavedlgOutputSize>(ESavedlgOutputSize.E_SAVEDLG_OP_DOUBLESIZE, StringTextEnums.E_STR_SAVEDLG_OP_SUPERHI.ToString());

                    //保存ダイアログの画素数がダブルサイズの場合ここでコンボボックスの値を変更する
                    if (m_stOutputImagesize == "3")
                    {
                        // When the stored output size setting is "3", the combo's selected index
                        // becomes 3.
                        int tmpm_stOutputImagesize = 0;
                        int.TryParse("3", out tmpm_stOutputImagesize);
                        ctmComboBoxOutputImageSize.SelectedIndex = tmpm_stOutputImagesize;
                    }
                }
            }
        }

        /// <summary>
        /// When the super-high text is found in the list, CtmRemove is called and the same, half
        /// and double size entries are added back in that order.
        /// </summary>
        private void removeSHI()
        {
            bool find = false;
            string strText = "";
            StringTxtData cStrFinalTxt = Utility.GetStringTxt4Control(StringTextEnums.E_STR_SAVEDLG_OP_SUPERHI.ToString());
            if (cStrFinalTxt != null)
            {
                strText = cStrFinalTxt.Text;

                foreach (string item in ctmComboBoxOutputImageSize.ListItem)
                {
                    if (item.Equals(strText))
                    {
                        find = true;
                        break;
                    }
                }

                if (find)
                {
                    ctmComboBoxOutputImageSize.CtmRemove<ESavedlgOutputSize>();
                    ctmComboBoxOutputImageSize.CtmAdd<ESavedlgOutputSize>(ESavedlgOutputSize.E_SAVEDLG_OP_SAMESIZE, StringTextEnums.E_STR_SAVEDLG_OP_SAMESIZE.ToString());
                    ctmComboBoxOutputImageSize.CtmAdd<ESavedlgOutputSize>(ESavedlgOutputSize.E_SAVEDLG_OP_HALFSIZE, StringTextEnums.E_STR_SAVEDLG_OP_HALFSIZE.ToString());
                    ctmComboBoxOutputImageSize.CtmAdd<ESavedlgOutputSize>(ESavedlgOutputSize.E_SAVEDLG_OP_DOUBLESIZE, StringTextEnums.E_STR_SAVEDLG_OP_DOUBLESIZE.ToString());
                }
            }
        }
        #endregion
    }
}
