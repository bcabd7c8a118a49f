/*
 * Lets the user choose which list-view items to extract JPEG data from and a destination folder,
 * then passes the queued source items and target paths to
 * ProgressStatusDialogExtractionOfJpegData. At load, soucFileCheck scans the list view into three
 * candidate lists: every JPEG or FOVb item, the items whose mark value has bit 0 set, and the
 * selected items that pass the type filter. It then picks a default source and fills in the radio
 * texts, the size label and the folder box. The radio handlers only switch m_source and the size
 * label. On OK, the chosen list is checked for read-only targets, over-long paths and existing
 * files, with overwrite prompts, and the accepted items are appended to two parallel lists. The
 * lists are filled during Load, so the OK path relies on Load having run first.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using LanveNor.Common;
using LanveNor.Main.MainProcess;
using LanveNor.Manager.FileIOManager;
using LanveNor.Manager.PreferenceManager;
using LanveNor.Ui.Common;
using LanveNor.Ui.Control;
using LanveNor.Ui.View;

namespace LanveNor.Ui.Forms
{
    /// <summary>
    /// Jpegデータの抽出ダイアログクラス
    /// </summary>
    public class ExtractionOfJpegDataDialog : SaveImageDialogBase
    {

        #region メンバー定義
        MainProcess m_mainProcess;

        List<CtmListViewItem> m_saveAllItemList;  //全保ファイルのアイテムデータ
        /// <summary>
        /// Running byte total that is only ever added to; Load checks it for non-zero before
        /// appending the count and size to the radio text.
        /// </summary>
        long m_saveAllItemSize;          //全保ファイルのファイルサイズ(バイト数)

        List<CtmListViewItem> m_saveMarkItemList;  //対象ファイルのアイテムデータ
        long m_saveMarkItemSize;          //対象ファイルのファイルサイズ(バイト数)

        List<CtmListViewItem> m_saveSelectItemList;  //処理ファイルのアイテムデータ
        long m_saveSelectItemSize;          //処理ファイルのファイルサイズ(バイト数)

        /// <summary>
        /// Parallel to m_JpgItemList: entry i here is the source item and entry i there is the JPEG
        /// path written for it. Both lists are only appended to, never cleared.
        /// </summary>
        List<CtmListViewItem> m_X3fItemList;    //X3Fファイルのアイテムデータ。
        List<string> m_JpgItemList;    //Jpegファイルのアイテムデータ

        /// <summary>
        /// ファイル名が重複する場合の処理の仕方に関するフラグ
        /// </summary>
        private const bool OVERWRITE = true;
        private const bool NOT_OVERWRITE = false;
        /// <summary>
        /// CANCELSAVE shares the value true with OVERWRITE. It is the starting value of
        /// bDlgOverWriteAll, meaning the next duplicate among several still needs a prompt.
        /// </summary>
        private const bool CANCELSAVE = true;

        /// <summary>
        /// マークビット（ヘッダーのマーク情報の bit0）
        /// </summary>
        private const uint TIFF_IFD_XMPTAG_TYPE_MASK_MARK = 0x0001;

        /// <summary>
        /// 処理ファイル
        /// </summary>
        private enum EmSource
        {
            ALL_SOURCE = 0,
            MARK_SOURCE = 1,
            SELECT_SOURCE = 2
        };
        /// <summary>
        /// The list that OK will process. soucFileCheck sets it at load, and afterwards whichever
        /// radio handler fired last sets it.
        /// </summary>
        private EmSource m_source = EmSource.ALL_SOURCE;

        private IContainer components;
        private CtmGroupBox ctmGroupBoxSource;
        private CtmRadioButton rdbSelectSave;
        private CtmRadioButton rdbMarkSave;
        private CtmRadioButton rdbAllSave;

        #endregion

        #region コンストラクタ
        /// <summary>
        /// 通常のコンストラクタ
        /// </summary>
        public ExtractionOfJpegDataDialog(CtmListView clv)
            : base(clv)
        {
            InitializeComponent();
            InitializeExtractionOfJpegDataDialog(clv);

            // Only the form's direct children are visited, so the radio buttons inside
            // ctmGroupBoxSource keep their own tab settings. The designer's TabIndex values on the
            // buttons and text box are replaced with 0 and their tab stops are turned off.
            foreach (System.Windows.Forms.Control c in Controls)
            {
                c.TabIndex = 0;
                c.TabStop = false;
            }
        }

        #endregion

        #region ExtractionOfJpegDataDialogのイベントハンドラ

        /// <summary>
        /// Load事件ハンドラ
        /// </summary>
        /// <param name="sender">呼び出し側</param>
        /// <param name="e">呼び出し側の引数</param>
        private void ExtractionOfJpegDataDialog_Load(object sender, EventArgs e)
        {
            LoadExtractionOfJpegDataDialog();
        }

        /// <summary>
        /// ラジオボタン変更事件ハンドラ
        /// </summary>
        /// <param name="sender">呼び出し側</param>
        /// <param name="e">呼び出し側の引数</param>
        private void CtmAllSaveRadioButton_evtHandlerChangeValue(
            object sender,
            CtmRadioButton.CtmRadioButtonEventArgs e)
        {
            m_source = EmSource.ALL_SOURCE;
            // Shows the MP size of the list being switched to; Refresh repaints the label at once.
            lblIfSourcesizeText.Text = BusinessLogic.GetImageSizeMP(m_saveAllItemList);
            lblIfSourcesizeText.Refresh();
        }

        /// <summary>
        /// Same as the handler above, for the marked list; this button is disabled at load when no
        /// item is marked.
        /// </summary>
        private void CtmMarkSaveRadioButton_evtHandlerChangeValue(
            object sender,
            CtmRadioButton.CtmRadioButtonEventArgs e)
        {
            m_source = EmSource.MARK_SOURCE;
            lblIfSourcesizeText.Text = BusinessLogic.GetImageSizeMP(m_saveMarkItemList);
            lblIfSourcesizeText.Refresh();
        }
        /// <summary>
        /// Same for the selected list. Here m_source is set after the label update, which changes
        /// nothing since neither step reads the other.
        /// </summary>
        private void CtmSelectSaveRadioButton_evtHandlerChangeValue(
            object sender,
            CtmRadioButton.CtmRadioButtonEventArgs e)
        {
            lblIfSourcesizeText.Text = BusinessLogic.GetImageSizeMP(m_saveSelectItemList);
            lblIfSourcesizeText.Refresh();
            m_source = EmSource.SELECT_SOURCE;
        }

        #endregion
        #region ExtractionOfJpegDataDialogのメソッド

        /// <summary>
        /// 初期化処理関数
        /// </summary>
        private void InitializeExtractionOfJpegDataDialog(CtmListView clv)
        {
            m_mainProcess = MainProcess.getInstance();

            // Inherited field; soucFileCheck reads Items and SelectedItems from it during Load.
            m_clv = clv;

            // Created empty here and filled during Load; none of them is cleared afterwards.
            m_saveAllItemList = new List<CtmListViewItem>();   //全保ファイルのアイテムデータ
            m_saveMarkItemList = new List<CtmListViewItem>();   //対象ファイルのアイテムデータ
            m_saveSelectItemList = new List<CtmListViewItem>();   //処理ファイルのアイテムデータ
            m_X3fItemList = new List<CtmListViewItem>();   //X3Fファイルのアイテムデータ
            m_JpgItemList = new List<string>();            //Jpegファイルのアイテムデータ

            rdbAllSave.evtHandlerChangeValue += new CtmRadioButton.CtmRadioButtonEventHandler(CtmAllSaveRadioButton_evtHandlerChangeValue);
            rdbMarkSave.evtHandlerChangeValue += new CtmRadioButton.CtmRadioButtonEventHandler(CtmMarkSaveRadioButton_evtHandlerChangeValue);
            rdbSelectSave.evtHandlerChangeValue += new CtmRadioButton.CtmRadioButtonEventHandler(CtmSelectSaveRadioButton_evtHandlerChangeValue);

            // Keeps the text box's font size but takes the family from the radio buttons, which
            // the designer sets to Verdana.
            txbChoose.Font = new Font(rdbSelectSave.Font.Name, txbChoose.Font.Size);
        }

        /// <summary>
        /// Loadイベントハンドラ本体
        /// </summary>
        private void LoadExtractionOfJpegDataDialog()
        {
            // These stay true and are passed as the second argument to
            // GetImagesCountAndTotalSizeString for each radio text.
            bool bSetAll = true;
            bool bSetMark = true;
            bool bSetSelect = true;
            string dirpath;
            // 処理ファイルの取得
            m_source = soucFileCheck();
            // ファイルサイズはクリア
            lblIfSourcesizeText.Text = String.Empty;

            // 保存元に応じてラジオボタンを選択
            if (m_source == EmSource.ALL_SOURCE)
            {
                // Default from soucFileCheck: SELECT if selected items passed the filter, else
                // MARK if any item is marked, else ALL.
                rdbAllSave.Checked = true;
                lblIfSourcesizeText.Text = BusinessLogic.GetImageSizeMP(m_saveAllItemList);
            }
            else if (m_source == EmSource.MARK_SOURCE)
            {
                rdbMarkSave.Checked = true;
                lblIfSourcesizeText.Text = BusinessLogic.GetImageSizeMP(m_saveMarkItemList);
            }
            else
            {
                rdbSelectSave.Checked = true;
                lblIfSourcesizeText.Text = BusinessLogic.GetImageSizeMP(m_saveSelectItemList);
            }


            // With no JPEG or FOVb items in the view, the radio texts keep only their captions and
            // the folder box is not filled here.
            if (m_saveAllItemList.Count == 0)
            {
                return;  // 全保ファイルが存在しない場合は以降のコードを実行しない
            }
            //各フォルダパスの初期値をファイルパスに設定　保存パスの設定があればそれを使用
            dirpath = m_saveAllItemList[0].FilePath;
            string Allpath = dirpath;
            string Markpath = dirpath;
            string Selectpath = dirpath;

            // Any SavePlace value other than "0" switches to the last used folder, but only if
            // that value is non-empty and the folder still exists. Otherwise the item's path
            // stays.
            if (PreferenceManager.getSPhotoproXMLFileStringValue("Preference/SavePlace") != "0")
            {
                string _saveFolderPath = PreferenceManager.getSPhotoproXMLFileStringValue("SaveDlg/LastDirPath");
                if (_saveFolderPath != "" && Directory.Exists(_saveFolderPath))
                {
                    Allpath = _saveFolderPath;
                    Markpath = _saveFolderPath;
                    Selectpath = _saveFolderPath;
                }
            }
            //すべて保存アイテムにファイルがあるならフォルダパスをすべて保存に設定
            if (m_saveAllItemSize != 0)
            {
                rdbAllSave.Text += BusinessLogic.GetImagesCountAndTotalSizeString(m_saveAllItemList, bSetAll);
                this.txbChoose.Text = Allpath;
            }
            //対象保存アイテムにファイルがあるならフォルダパスを対象保存に設定
            if (rdbMarkSave.Enabled && m_saveMarkItemSize != 0)
            {
                rdbMarkSave.Text += BusinessLogic.GetImagesCountAndTotalSizeString(m_saveMarkItemList, bSetMark);
                this.txbChoose.Text = Markpath;
            }
            //処理保存アイテムにファイルがあるならフォルダパスを処理保存に設定
            if (rdbSelectSave.Enabled && m_saveSelectItemSize != 0)
            {
                rdbSelectSave.Text += BusinessLogic.GetImagesCountAndTotalSizeString(m_saveSelectItemList, bSetSelect);
                this.txbChoose.Text = Selectpath;
            }
        }

        /// <summary>
        /// リストビュー関数
        /// </summary>
        private EmSource soucFileCheck()
        {

            // Starts at ALL. Marked items raise it to MARK and selected items to SELECT, so a
            // selection takes priority over marks.
            EmSource emSoucFilesStatus = EmSource.ALL_SOURCE;
            CtmListView.CtmListViewItemCollection ctmListViewItemCollection = m_clv.Items;
            CtmListView.CtmListViewSelectedItemCollection ctmListViewSelectedItemCollection = m_clv.SelectedItems;

            // リストビューより全保アイテムリストを取得し、全保ファイルサイズを取得
            createSaveItemList(ctmListViewItemCollection, m_saveAllItemList, ref m_saveAllItemSize);

            // 対象リストのファイルをXmpより取得。該当するアイテムを対象保存アイテムリストに格納
            createSaveMackItemList(ctmListViewItemCollection);

            // 対象ファイルが存在した場合は、基本は保存元を対象にする
            if (m_saveMarkItemList.Count > 0)
            {
                // ただし処理が存在した場合、対象が何もなければ処理を選択
                if (emSoucFilesStatus != EmSource.SELECT_SOURCE)
                {
                    emSoucFilesStatus = EmSource.MARK_SOURCE;
                }
            }
            else
            {
                // 対象ファイルが存在しないので無効
                rdbMarkSave.Enabled = false;
            }

            // リストビューより処理アイテムリストを取得し、処理ファイルサイズを取得
            if (ctmListViewSelectedItemCollection.Count > 0)
            {
                // 基本は処理を保存元とする
                emSoucFilesStatus = EmSource.SELECT_SOURCE;
                // Selected items go through the same type filter as the full list, passed in as a
                // new List built from SelectedItems.
                createSaveItemList(new List<CtmListViewItem>(ctmListViewSelectedItemCollection), m_saveSelectItemList, ref m_saveSelectItemSize);
                // If every selected item fails the filter, the select button is disabled and the
                // default becomes ALL rather than MARK, even when marked items exist.
                if (m_saveSelectItemList.Count == 0)
                {
                    // 処理保存が出来ないので無効とし全保を保存元とする
                    rdbSelectSave.Enabled = false;
                    emSoucFilesStatus = EmSource.ALL_SOURCE;
                }
            }
            else
            {
                // 処理ファイルが存在しないので無効
                rdbSelectSave.Enabled = false;
            }

            return emSoucFilesStatus;
        }
        /// <summary>
        /// size is added to, not reset, so each list must be built only once. The &amp;&amp; binds
        /// tighter than ||. So the raw type is accepted only when IsDortanexImage is set, while the
        /// other two types are always accepted.
        /// </summary>
        private void createSaveItemList(IList<CtmListViewItem> ctmListViewItemCollection, List<CtmListViewItem> saveItemList, ref long size)
        {
            // Example: a 2,000,000-byte JPEG and a 30,000,000-byte FOVb both match, and size grows
            // by 32,000,000; items of any other type are skipped.
            foreach (CtmListViewItem ctmListViewItem in ctmListViewItemCollection)
            {
                // FOVb appears in both the first and the third clause, so any FOVb item matches
                // through the third clause whatever IsDortanexImage holds.
                if (ctmListViewItem.imageFileInfoItem.imageFileInfo.FileType == EmFileType.FOVb && ctmListViewItem.imageFileInfoItem.imageFileInfo.IsDortanexImage ||
                    ctmListViewItem.imageFileInfoItem.imageFileInfo.FileType == EmFileType.JPEG ||
                    ctmListViewItem.imageFileInfoItem.imageFileInfo.FileType == EmFileType.FOVb)
                {
                    saveItemList.Add(ctmListViewItem);
                    size += ctmListViewItem.FileSize;
                }
            }
        }
        /// <summary>
        /// Items whose mark tag cannot be read are skipped. Unlike createSaveItemList, the raw type
        /// is accepted here without the IsDortanexImage check.
        /// </summary>
        private void createSaveMackItemList(IList<CtmListViewItem> ctmListViewItemCollection)
        {

            // Declared once outside the loop, so each item's call starts from the value left by
            // the previous item.
            uint tagMarkValue = 0;

            // リストビューのファイルのXmpを取得
            foreach (CtmListViewItem ctmListViewItem in ctmListViewItemCollection)
            {
                if (FileIOUtility.getFileTagMarkValue(ctmListViewItem.imageFileInfoItem.imageFileInfo, ref tagMarkValue))
                {
                    if (ctmListViewItem.imageFileInfoItem.imageFileInfo.FileType == EmFileType.FOVb ||
                        ctmListViewItem.imageFileInfoItem.imageFileInfo.FileType == EmFileType.JPEG ||
                        ctmListViewItem.imageFileInfoItem.imageFileInfo.FileType == EmFileType.FOVb)
                    {
                        // Only bit 0 decides. A value of 0x0003 gives 0x0003 & 0x0001 = 1, so the
                        // item is marked; 0x0002 gives 0, so it is not.
                        if ((tagMarkValue & TIFF_IFD_XMPTAG_TYPE_MASK_MARK) != 0)
                        {
                            m_saveMarkItemList.Add(ctmListViewItem);
                            m_saveMarkItemSize += ctmListViewItem.FileSize;
                        }
                    }
                }

            }
        }
        /// <summary>
        /// X3FファイルをJpegファイルに変換
        /// </summary>
        private void ExtractionOfJpegDataDialogX3FtoJpeg()
        {
            List<CtmListViewItem> saveList;

            // Takes the list matching the last radio choice.
            if (m_source == EmSource.ALL_SOURCE)
            {
                saveList = m_saveAllItemList;
            }
            else if (m_source == EmSource.MARK_SOURCE)
            {
                saveList = m_saveMarkItemList;
            }
            else
            {
                saveList = m_saveSelectItemList;
            }

            // A false result means an error message was shown or the user aborted, and nothing is
            // converted. Items already appended to the two lists stay there.
            if (!ExtractionOfJpegDataDialogX3FtoJpegMethod(saveList))
            {
                return;
            }
            // An empty queue, for example when every duplicate was skipped, shows no progress
            // dialog and leaves LastDirPath unchanged.
            if (m_X3fItemList.Count > 0)
            {
                ProgressStatusDialogExtractionOfJpegData progressStatusDialogExtractionOfJpegData =
                    new ProgressStatusDialogExtractionOfJpegData(m_X3fItemList, m_JpgItemList);
                progressStatusDialogExtractionOfJpegData.ShowDialog();
                progressStatusDialogExtractionOfJpegData.Dispose();

                // The folder is remembered only after a conversion ran; Load offers it next time
                // when SavePlace is not "0".
                PreferenceManager.setSPhotoproXMLFileValue("SaveDlg/LastDirPath", txbChoose.Text, true);
            }

        }
        /// <summary>
        /// Validates the whole list first, then decides per item whether to queue it. Returns false
        /// to abort, or true when the loop finishes, even if nothing was queued.
        /// </summary>
        private bool ExtractionOfJpegDataDialogX3FtoJpegMethod(List<CtmListViewItem> saveList)
        {
            // Jpg保存先を取得
            string sSaveFolderName = txbChoose.Text + Path.DirectorySeparatorChar;

            // 保存経路長オーバーチェック
            string sWrkSaveFileName;
            // Null when no target exists yet; otherwise the existing targets in saveList order, so
            // element 0 is the first duplicate the loop below meets.
            List<string> duplicationJpegFileList = CheckDuplicationJpegFile(saveList);
            // 読み取り専用
            if (checkLockedFiles(duplicationJpegFileList))
            {
                return false;
            }

            foreach (CtmListViewItem ctmListViewItem in saveList)
            {
                sWrkSaveFileName = MakeJpegFileName(sSaveFolderName, ctmListViewItem.ToString());
                // 指定されたパス文字列の長さがシステム定義の最大長を超えています。 (260 文字を超えるパスは指定できません。)
                // 指定されたファイル名、ディレクトリ名、またはボリューム ラベルの構文が誤っています。 (255 文字を超えるファイル名は指定できません。 
                if (sWrkSaveFileName.Length >= 260 || 
                    Path.GetFileName(sWrkSaveFileName).Length >= 256)
                {
                    string errTag = StringTextEnums.E_STR_MESSAGEDLG_FILENAME_ERROR.ToString();
                    MessageBoxDialogOK messageBoxDialogOK = new MessageBoxDialogOK(errTag.ToString(), sWrkSaveFileName);
                    messageBoxDialogOK.ShowDialog();
                    messageBoxDialogOK.Dispose();
                    return false;
                }
            }

            // すべて保存選択時
            {
                // bDlgOverWrite turns true after the first prompt for several duplicates, and
                // bDlgOverWriteAll says whether the next duplicate still needs a prompt. Both
                // persist across the loop, as dlgResult does, so an earlier answer keeps deciding
                // later duplicates whenever no prompt is shown.
                bool bDlgOverWrite = NOT_OVERWRITE;
                bool bDlgOverWriteAll = CANCELSAVE;
                DialogResult dlgResult = DialogResult.Cancel;
                bool CheckResult = false;

                // 上書き確認ダイアログ非表示のフラグ取得
                string PreferenceFile = "Warning/FileOverWriteAlert";
                // The value "0" means overwrite without asking. It is read once here, and only the
                // several-duplicates path updates this local copy when the checkbox is ticked.
                string PreferenceWarning = PreferenceManager.getSPhotoproXMLFileStringValue(PreferenceFile);

                foreach (CtmListViewItem ctmListViewItem in saveList)
                {
                    sWrkSaveFileName = MakeJpegFileName(sSaveFolderName, ctmListViewItem.ToString());
                    // 上書きのためのチェック
                    CheckResult = false;
                    // Targets that do not already exist on disk are always queued.
                    if (duplicationJpegFileList == null || -1 == duplicationJpegFileList.IndexOf(sWrkSaveFileName))
                        CheckResult = true;
                    else
                    {
                        // ロックされたファイル
                        if (BusinessLogic.isReadOnlyFile(sWrkSaveFileName))
                        {
                            LanveNorException lanveNorException = new LanveNorException(E_ErrMsgID.E_ERRMSG_C_05);
                            lanveNorException.oWindow = null;
                            lanveNorException.strFileName = "[" + sWrkSaveFileName + "]";
                            throw lanveNorException;
                        }

                        // Reset to the first duplicate on every item; the several-duplicates path
                        // compares against it to tell the current target from that first one.
                        string tempFilePath = duplicationJpegFileList[0];
                        // With a single duplicate, one question is asked: Yes queues it, No aborts
                        // the whole run, and any other result just skips this item.
                        if (duplicationJpegFileList.Count == 1)
                        {
                            if (PreferenceWarning == "0")
                            {
                                CheckResult = true;
                            }
                            else
                            {
                                MessageBoxDialogWarningSingular messageBoxDialogWarning = new MessageBoxDialogWarningSingular("E_STR_MSGDLG_OVERWRITE_MSG1", tempFilePath);
                                dlgResult = messageBoxDialogWarning.ShowDialog();

                                // 上書き確認画面非表示フラグ
                                bool CheckboxFlag = messageBoxDialogWarning.ctmCheckBoxNoDisplayWarning.Checked;
                                // Ticking the box turns off both this overwrite warning and the
                                // general warning setting in the saved preferences.
                                if (CheckboxFlag)
                                {
                                    // 上書き確認通知のXMLの変更
                                    PreferenceManager.setSPhotoproXMLFileValue(PreferenceFile, "0", true);

                                    // 警告表示の設定を保存
                                    string Preferencepath = "Preference/AllWarning";
                                    PreferenceManager.setSPhotoproXMLFileValue(Preferencepath, "0", true);
                                }
                                messageBoxDialogWarning.Dispose();
                                if (dlgResult == DialogResult.Yes)
                                {
                                    CheckResult = true;
                                }
                                else if (dlgResult == DialogResult.No)
                                {
                                    return false;
                                }
                            }
                        }
                        else
                        {
                            // Only after a first prompt. An existing target other than the first
                            // duplicate becomes tempFilePath, so the next prompt names it. Meeting
                            // the first duplicate's path again, or a target that no longer exists,
                            // suppresses the next prompt.
                            if (bDlgOverWrite)
                            {
                                if (File.Exists(sWrkSaveFileName))
                                {
                                    if (tempFilePath != sWrkSaveFileName)
                                    {
                                        tempFilePath = sWrkSaveFileName;
                                    }
                                    else
                                    {
                                        bDlgOverWriteAll = NOT_OVERWRITE;
                                    }
                                }
                                else
                                {
                                    bDlgOverWriteAll = NOT_OVERWRITE;
                                }
                            }

                            // 上書きのすべての警告表示にて、所有者がファイル名リストに含まれていてダイアログ昨日にチェックが入っている場合、書き込みしない
                            if (bDlgOverWriteAll)
                            {
                                // With warnings off, each remaining duplicate is accepted here.
                                // dlgResult becomes OK unless an earlier prompt gave an answer,
                                // and that answer is still applied below.
                                if (PreferenceWarning == "0")
                                {
                                    CheckResult = true;
                                    bDlgOverWriteAll = NOT_OVERWRITE;
                                    // プロンプト未表示の場合は上書き可として扱う
                                    if (dlgResult == DialogResult.Cancel)
                                    {
                                        dlgResult = DialogResult.OK;
                                    }
                                }
                                else
                                {
                                    // Names tempFilePath: the first duplicate on the first prompt,
                                    // and the current target on later ones.
                                    MessageBoxDialogWarningMultiple messageBoxDialogWarningMultiple = new MessageBoxDialogWarningMultiple("E_STR_MSGDLG_OVERWRITE_MSG1", tempFilePath);
                                    dlgResult = messageBoxDialogWarningMultiple.ShowDialog();

                                    // チェックボックスにてそれ以上確認しない場合
                                    bool CheckboxFlag = messageBoxDialogWarningMultiple.ctmCheckBoxNoDisplayWarning.Checked;
                                    if (CheckboxFlag)
                                    {
                                        // 上書き確認通知のXMLの変更
                                        PreferenceManager.setSPhotoproXMLFileValue(PreferenceFile, "0", true);
                                        PreferenceWarning = "0";

                                        // 警告表示の設定を保存
                                        string Preferencepath = "Preference/AllWarning";
                                        PreferenceManager.setSPhotoproXMLFileValue(Preferencepath, "0", true);
                                    }
                                    messageBoxDialogWarningMultiple.Dispose();
                                    // After any prompt, the next duplicate is prompted for again,
                                    // unless OK below clears bDlgOverWriteAll.
                                    bDlgOverWrite = OVERWRITE;
                                    bDlgOverWriteAll = CANCELSAVE;
                                }
                            }
                            // Yes queues this target. No skips it when it is the file just named,
                            // and queues it otherwise. OK queues it and silences later prompts.
                            // Cancel aborts the run.
                            if (dlgResult == DialogResult.Yes)
                            {
                                //上書き可の場合
                                CheckResult = true;
                            }
                            else if (dlgResult == DialogResult.No)
                            {
                                //上書きをしない＆上書きファイルなし
                                if (tempFilePath != sWrkSaveFileName)
                                {
                                    CheckResult = true;
                                }
                                else
                                {//上書きをしない＆上書きヒットファイル
                                    CheckResult = false;
                                }
                            }
                            else if (dlgResult == DialogResult.OK)
                            {
                                CheckResult = true;
                                bDlgOverWriteAll = NOT_OVERWRITE;
                            }
                            else if (dlgResult == DialogResult.Cancel)
                            {
                                return false;
                            }
                        }
                    }
                    // Appends to both lists together so their indexes stay matched.
                    if (CheckResult)
                    {
                        m_X3fItemList.Add(ctmListViewItem);
                        m_JpgItemList.Add(sWrkSaveFileName);
                    }
                }
            }
            return true;
        }


        /// <summary>
        /// 保存先に読み取り専用のファイルが存在するかのチェック
        /// </summary>
        /// <returns>true  =読み取り専用ファイルあり
        ///          false =なし</returns>
        public bool checkLockedFiles(List<string> saveNameList)
        {
            bool bReadOnly = false;

            // Null and empty both mean there are no existing targets, which
            // CheckDuplicationJpegFile signals with null.
            if (saveNameList == null || saveNameList.Count <= 0)
            {
                return false;
            }


            string selectedFile = null;
            foreach (string file in saveNameList)
            {
                // Targets removed since the duplicate scan are ignored.
                if (File.Exists(file))
                {
                    //読み取り専用かチェック
                    FileAttributes fa = File.GetAttributes(file);
                    if ((fa & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
                    {

                        bReadOnly = true;
                        selectedFile = file;
                        // Stops at the first read-only file, so the message names only that one.
                        break;
                    }
                }
            }
            // 読み取り専用ファイルが存在した場合はメッセージを出して終了
            if (bReadOnly)
            {
                MessageBoxDialogOK messageBoxDialogOK = new MessageBoxDialogOK("E_STR_MSGDLG_ERR_READONLY", selectedFile);
                messageBoxDialogOK.ShowDialog();
                messageBoxDialogOK.Dispose();
            }

            return bReadOnly;
        }
        #region CheckDuplicationJpegFile
        /// <summary>
        /// CheckDuplicationJpegFile
        /// </summary>
        private List<string> CheckDuplicationJpegFile(List<CtmListViewItem> saveList)
        {

            // Stays null unless some target exists, so an empty list is never returned.
            List<string> jpegResult = null;
            foreach (CtmListViewItem ctmListViewItem in saveList)
            {
                // Builds the path the same way the caller does, from txbChoose.Text plus a
                // separator, so the caller's IndexOf lookups match.
                string sWrkSaveFileName = MakeJpegFileName(txbChoose.Text + Path.DirectorySeparatorChar, ctmListViewItem.ToString());
                // 複数画像保存モードでない場合対象ファイルに重複がないかチェック
                if (File.Exists(sWrkSaveFileName))
                {
                    if (jpegResult == null)
                    {
                        jpegResult = new List<string>();
                    }
                    jpegResult.Add(sWrkSaveFileName);
                }
            }

            return jpegResult;
        }
        #endregion

        /// <summary>
        /// ファイル名をX3FからJpegに変換
        /// </summary>
        private string MakeJpegFileName(string sJpegFileNamePath, string sX3FfileName)
        {
            string sJpegFileName = sJpegFileNamePath;
            // Drops only the last extension of the item's text and adds the base class's
            // EXTENSION_JPEG. Example: folder "out\" and "IMG.X3F" give "out\IMG" followed by that
            // extension.
            sJpegFileName += Path.GetFileNameWithoutExtension(sX3FfileName) + EXTENSION_JPEG;

            return sJpegFileName;
        }

        #endregion

        private void btnOk_Click(object sender, EventArgs e)
        {
            //入力チェック
            if (!Directory.Exists(this.txbChoose.Text))
            {
                MessageBoxDialogOK messageBoxDialogOK = new MessageBoxDialogOK(StringTextEnums.E_STR_MSGDLG_ERR_NODIR.ToString(), null);
                messageBoxDialogOK.ShowDialog();
                messageBoxDialogOK.Dispose();
            }
            else
            {
                // Watching is disabled while the queue is built and converted.
                LanveNorUtility.DisableWatcher();
                ExtractionOfJpegDataDialogX3FtoJpeg();
                LanveNorUtility.EnableWatcher();

                // The result is OK whether or not anything was converted, including after an
                // aborted overwrite prompt.
                this.DialogResult = DialogResult.OK;
                Close();
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            Close();

        }

        #region Windows フォーム デザイナーで生成されたコード

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースを破棄する場合は true</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Reuses the inherited save-dialog controls. It moves most of them below the
        /// 258-pixel-high client area and hides the adjustment, option, output-size, colour-space,
        /// file-type and quality controls. It then adds the group box that holds the three source
        /// radio buttons.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ExtractionOfJpegDataDialog));
            this.ctmGroupBoxSource = new CtmGroupBox();
            this.rdbSelectSave = new CtmRadioButton();
            this.rdbMarkSave = new CtmRadioButton();
            this.rdbAllSave = new CtmRadioButton();
            this.ctmGroupBoxSource.SuspendLayout();
            this.SuspendLayout();
            // 
            // ctmDialogPanelBaseAdjustmentMode
            // 
            this.ctmDialogPanelBaseAdjustmentMode.Location = new Point(0, 307);
            this.ctmDialogPanelBaseAdjustmentMode.Visible = false;
            // 
            // ckbX3fSetting
            // 
            this.ckbX3fSetting.Location = new Point(31, 427);
            this.ckbX3fSetting.Text = "E_STR_SAVEDLG_ADJ_X3FSAVE";
            this.ckbX3fSetting.Visible = false;
            // 
            // ctmDialogPanelBaseSource
            // 
            this.ctmDialogPanelBaseSource.BackgroundImage = (Image)resources.GetObject("ctmDialogPanelBaseSource.BackgroundImage");
            this.ctmDialogPanelBaseSource.Size = new Size(447, 121);
            // 
            // ctmDialogPanelBaseOption
            // 
            this.ctmDialogPanelBaseOption.Location = new Point(1, 463);
            this.ctmDialogPanelBaseOption.Visible = false;
            // 
            // ctmDialogPanelBaseDestination
            // 
            this.ctmDialogPanelBaseDestination.BackgroundImage = (Image)resources.GetObject("ctmDialogPanelBaseDestination.BackgroundImage");
            this.ctmDialogPanelBaseDestination.Location = new Point(1, 123);
            this.ctmDialogPanelBaseDestination.Size = new Size(446, 76);
            // 
            // lblIfSourcesize
            // 
            this.lblIfSourcesize.Location = new Point(44, 88);
            // 
            // lblIfSourcesizeText
            // 
            this.lblIfSourcesizeText.Location = new Point(149, 90);
            this.lblIfSourcesizeText.Size = new Size(289, 31);
            // 
            // lblOutputImageSize
            // 
            this.lblOutputImageSize.Location = new Point(4, 494);
            this.lblOutputImageSize.Visible = false;
            // 
            // lblColorSpace
            // 
            this.lblColorSpace.Location = new Point(4, 518);
            this.lblColorSpace.Visible = false;
            // 
            // lblOutputFileType
            // 
            this.lblOutputFileType.Location = new Point(4, 542);
            this.lblOutputFileType.Visible = false;
            // 
            // lblJpegQuality
            // 
            this.lblJpegQuality.Location = new Point(4, 569);
            this.lblJpegQuality.Visible = false;
            // 
            // ctmMultiSliderJpegQuality
            // 
            this.ctmMultiSliderJpegQuality.Location = new Point(159, 570);
            this.ctmMultiSliderJpegQuality.TabIndex = 11;
            this.ctmMultiSliderJpegQuality.Visible = false;
            // 
            // btnChoose
            // 
            this.btnChoose.FlatAppearance.BorderSize = 0;
            this.btnChoose.FlatAppearance.CheckedBackColor = Color.Transparent;
            this.btnChoose.FlatAppearance.MouseDownBackColor = Color.Transparent;
            this.btnChoose.FlatAppearance.MouseOverBackColor = Color.Transparent;
            this.btnChoose.Location = new Point(37, 164);
            this.btnChoose.TabIndex = 12;
            // 
            // txbChoose
            // 
            this.txbChoose.Location = new Point(157, 165);
            this.txbChoose.TabIndex = 13;
            // 
            // btnOk
            // 
            this.btnOk.FlatAppearance.BorderSize = 0;
            this.btnOk.FlatAppearance.CheckedBackColor = Color.Transparent;
            this.btnOk.FlatAppearance.MouseDownBackColor = Color.Transparent;
            this.btnOk.FlatAppearance.MouseOverBackColor = Color.Transparent;
            this.btnOk.Location = new Point(102, 217);
            this.btnOk.TabIndex = 14;
            this.btnOk.Click += new EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.FlatAppearance.BorderSize = 0;
            this.btnCancel.FlatAppearance.CheckedBackColor = Color.Transparent;
            this.btnCancel.FlatAppearance.MouseDownBackColor = Color.Transparent;
            this.btnCancel.FlatAppearance.MouseOverBackColor = Color.Transparent;
            this.btnCancel.Location = new Point(233, 217);
            this.btnCancel.TabIndex = 15;
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            // 
            // lblJpegValue
            // 
            this.lblJpegValue.Location = new Point(352, 570);
            // 
            // ctmComboBoxColorSpace
            // 
            this.ctmComboBoxColorSpace.Location = new Point(159, 519);
            this.ctmComboBoxColorSpace.TabIndex = 9;
            this.ctmComboBoxColorSpace.Visible = false;
            // 
            // ctmComboBoxOutputImageSize
            // 
            this.ctmComboBoxOutputImageSize.Location = new Point(159, 495);
            this.ctmComboBoxOutputImageSize.TabIndex = 8;
            this.ctmComboBoxOutputImageSize.Visible = false;
            // 
            // ctmComboBoxOutputFileType
            // 
            this.ctmComboBoxOutputFileType.Location = new Point(159, 543);
            this.ctmComboBoxOutputFileType.TabIndex = 10;
            this.ctmComboBoxOutputFileType.Visible = false;
            // 
            // ctmGroupBoxSource
            // 
            this.ctmGroupBoxSource.BackColor = Color.Transparent;
            this.ctmGroupBoxSource.BackgroundImageLayout = ImageLayout.None;
            this.ctmGroupBoxSource.Controls.Add(this.rdbSelectSave);
            this.ctmGroupBoxSource.Controls.Add(this.rdbMarkSave);
            this.ctmGroupBoxSource.Controls.Add(this.rdbAllSave);
            this.ctmGroupBoxSource.Location = new Point(0, 25);
            this.ctmGroupBoxSource.Name = "ctmGroupBoxSource";
            this.ctmGroupBoxSource.Size = new Size(438, 59);
            this.ctmGroupBoxSource.TabIndex = 0;
            this.ctmGroupBoxSource.TabStop = false;
            // 
            // rdbSelectSave
            // 
            this.rdbSelectSave.BackColor = Color.Transparent;
            this.rdbSelectSave.BackgroundImage = (Image)resources.GetObject("rdbSelectSave.BackgroundImage");
            this.rdbSelectSave.BackgroundImageLayout = ImageLayout.None;
            this.rdbSelectSave.bBackGroundImage = true;
            this.rdbSelectSave.Checked = false;
            this.rdbSelectSave.Font = new Font("Verdana", 7F);
            this.rdbSelectSave.ForeColor = Color.FromArgb(255, 255, 255);
            this.rdbSelectSave.Location = new Point(27, 42);
            this.rdbSelectSave.Name = "rdbSelectSave";
            this.rdbSelectSave.SelectImage = (Image)resources.GetObject("rdbSelectSave.SelectImage");
            this.rdbSelectSave.Shadow = true;
            this.rdbSelectSave.Size = new Size(357, 17);
            this.rdbSelectSave.TabIndex = 2;
            this.rdbSelectSave.TabStop = false;
            this.rdbSelectSave.Text = "E_STR_SAVEDLG_FI_SELECT";
            this.rdbSelectSave.TextAlign = HorizontalAlignment.Left;
            this.rdbSelectSave.usItemNo = 0;
            // 
            // rdbMarkSave
            // 
            this.rdbMarkSave.BackColor = Color.Transparent;
            this.rdbMarkSave.BackgroundImage = (Image)resources.GetObject("rdbMarkSave.BackgroundImage");
            this.rdbMarkSave.BackgroundImageLayout = ImageLayout.None;
            this.rdbMarkSave.bBackGroundImage = true;
            this.rdbMarkSave.Checked = false;
            this.rdbMarkSave.Font = new Font("Verdana", 7F);
            this.rdbMarkSave.ForeColor = Color.FromArgb(255, 255, 255);
            this.rdbMarkSave.Location = new Point(27, 22);
            this.rdbMarkSave.Name = "rdbMarkSave";
            this.rdbMarkSave.SelectImage = (Image)resources.GetObject("rdbMarkSave.SelectImage");
            this.rdbMarkSave.Shadow = true;
            this.rdbMarkSave.Size = new Size(357, 17);
            this.rdbMarkSave.TabIndex = 1;
            this.rdbMarkSave.TabStop = false;
            this.rdbMarkSave.Text = "E_STR_SAVEDLG_FI_MARK";
            this.rdbMarkSave.TextAlign = HorizontalAlignment.Left;
            this.rdbMarkSave.usItemNo = 0;
            // 
            // rdbAllSave
            // 
            this.rdbAllSave.BackColor = Color.Transparent;
            this.rdbAllSave.BackgroundImage = (Image)resources.GetObject("rdbAllSave.BackgroundImage");
            this.rdbAllSave.BackgroundImageLayout = ImageLayout.None;
            this.rdbAllSave.bBackGroundImage = true;
            this.rdbAllSave.Checked = false;
            this.rdbAllSave.Font = new Font("Verdana", 7F);
            this.rdbAllSave.ForeColor = Color.FromArgb(255, 255, 255);
            this.rdbAllSave.Location = new Point(27, 2);
            this.rdbAllSave.Name = "rdbAllSave";
            this.rdbAllSave.SelectImage = (Image)resources.GetObject("rdbAllSave.SelectImage");
            this.rdbAllSave.Shadow = true;
            this.rdbAllSave.Size = new Size(357, 17);
            this.rdbAllSave.TabIndex = 0;
            this.rdbAllSave.Text = "E_STR_SAVEDLG_FI_ALL";
            this.rdbAllSave.TextAlign = HorizontalAlignment.Left;
            this.rdbAllSave.usItemNo = 0;
            // 
            // ExtractionOfJpegDataDialog
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.ClientSize = new Size(446, 258);
            this.Controls.Add(this.ctmGroupBoxSource);
            this.Name = "ExtractionOfJpegDataDialog";
            this.Text = "E_STR_SAVEDLG_TITLE_EXTRACT";
            this.Load += new EventHandler(this.ExtractionOfJpegDataDialog_Load);
            this.Controls.SetChildIndex(this.ctmDialogPanelBaseOption, 0);
            this.Controls.SetChildIndex(this.lblJpegValue, 0);
            this.Controls.SetChildIndex(this.ctmDialogPanelBaseSource, 0);
            this.Controls.SetChildIndex(this.ctmDialogPanelBaseAdjustmentMode, 0);
            this.Controls.SetChildIndex(this.ctmDialogPanelBaseDestination, 0);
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
            this.ctmGroupBoxSource.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion


    }
}
