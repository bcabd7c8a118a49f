/*
 * Renames a batch of image files in one folder to a shared prefix plus a running number, keeping
 * each file's extension. The list-taking constructor takes the folder from the first path and
 * localizes the name box and column headers. It then fills a two-column list with current and
 * proposed names. Editing the name or number box rewrites the proposed column. OK checks every row
 * before any file is moved, then closes the dialog with DialogResult.OK. All rows share
 * m_sFileFullPath, which must end with a separator because paths are built by plain string
 * concatenation.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using LanveNor.Ui.Control;
using LanveNor.Ui.Utilities;
using LanveNor.Common;
using LanveNor.Manager.PreferenceManager;

namespace LanveNor.Ui.Forms
{
    /// <summary>
    /// サムネ右クリック-ファイル名一括変更-ダイアログ
    /// </summary>
    public class ThumbMenuFileRenameDialog : CtmDialog
    {
        #region フィールド

        /// <summary>
        /// コンポーネント
        /// </summary>
        private IContainer components = null;

        /// <summary>
        /// キャンセルボタン
        /// </summary>
        protected CtmCmnButton ctmCmnButtonThumbMenuFileRenameDialogCancel;

        /// <summary>
        /// OKボタン
        /// </summary>
        protected CtmCmnButton ctmCmnButtonThumbMenuFileRenameDialogOK;

        /// <summary>
        /// 名前入力ボックス
        /// </summary>
        private TextBox textBoxThumbMenuFileRenameDialogRenameDlgName;

        /// <summary>
        /// 番号入力ボックス
        /// </summary>
        private TextBox textBoxThumbMenuFileRenameDialogRenameDlgNumber;

        /// <summary>
        /// リストビュー
        /// </summary>
        private ListView listViewThumbMenuFileRenameDialog;

        /// <summary>
        /// 名前ラベル
        /// </summary>
        private CtmShadowLabel ctmShadowLabelThumbMenuFileRenameDialogRenameDlgName;

        /// <summary>
        /// 番号ラベル
        /// </summary>
        private CtmShadowLabel ctmShadowLabelThumbMenuFileRenameDialogRenameDlgNumber;

        /// <summary>
        /// ファイルフォルダパス
        /// </summary>
        private string m_sFileFullPath;

        #endregion

        #region コンストラクタ

        /// <summary>
        /// コンストラクタ(デザイナ用)
        /// </summary>
        public ThumbMenuFileRenameDialog()
        {
            // Designer path: no file list is given, so m_sFileFullPath stays null and the list
            // view stays empty.
            InitializeComponent();
            initialzeMinMaxControl();
            //タブとフォーカス設定
            foreach (System.Windows.Forms.Control Item in this.Controls)
            {
                // Every control gets the same index and no tab stop, so the Tab key does not cycle
                // focus through them.
                Item.TabIndex = 0;
                Item.TabStop = false;
            }
        }

        /// <summary>
        /// コンストラクタ(単一)
        /// </summary>
        public ThumbMenuFileRenameDialog(List<string> sImageFileList)
        {
            InitializeComponent();
            initialzeMinMaxControl();
            // Must follow InitializeComponent, because it reads the name box's designer text and
            // fills the list view created there.
            InitializeComponentThumbMenuFileRenameDialogSelectUnit(sImageFileList);
            //タブとフォーカス設定
            foreach (System.Windows.Forms.Control Item in this.Controls)
            {
                Item.TabIndex = 0;
                Item.TabStop = false;
            }
            //このファイルからしか起動しないのでここでエンターキーイベントを設定する
            this.EnterKeyDown += new EnterKeyEventHandler(ctmCmnButtonThumbMenuFileRenameDialogOK_Click);
        }

        /// <summary>
        /// デストラクタ
        /// </summary>
        ~ThumbMenuFileRenameDialog()
        {
        }
        #endregion

        #region メソッド

        /// <summary>
        /// イベント[ キャンセルボタン押下]
        /// </summary>
        private void ctmCmnButtonThumbMenuFileRenameDialogCancel_Click(object sender, EventArgs e)
        {
            // Closing a modal form without setting DialogResult leaves the caller with
            // DialogResult.Cancel.
            Close();
        }

        /// <summary>
        /// イベント[ OKボタン押下]
        /// </summary>
        private void ctmCmnButtonThumbMenuFileRenameDialogOK_Click(object sender, EventArgs e)
        {
            //ファイル名に使用できない文字がないかチェック
            if (this.textBoxThumbMenuFileRenameDialogRenameDlgName.Text.IndexOfAny(new char[] { '\\', '/', ':', '*', '?', '"', '<', '>', '|' }) != -1)
            {
                // Only the prefix is checked for forbidden characters, and a bad character rejects
                // the whole batch before any row is examined.
                MessageBoxDialogOK dlg = new MessageBoxDialogOK("E_STR_RENAMEDLG_INVALIDNAME");
                dlg.ShowDialog();
                dlg.Dispose();
                return;
            }
            try
            {
                //ファイルがすでに存在してないかチェック
                string OldFileName;
                string NewFileName;
                foreach (ListViewItem ListViewItemTemp in listViewThumbMenuFileRenameDialog.Items)
                {
                    // SubItems[0] holds the current name and SubItems[1] the proposed one,
                    // matching the column order. Each is joined to the folder by concatenation.
                    OldFileName = m_sFileFullPath + ListViewItemTemp.SubItems[0].Text;
                    NewFileName = m_sFileFullPath + ListViewItemTemp.SubItems[1].Text;

                    // sMessageId stays null unless a check fails. Each later check runs only while
                    // it is still null, so a row reports its first failure only.
                    string sMessageId = null;
                    string sAddMessageString = null;
                    //OldFileName
                    if (File.Exists(OldFileName))
                    {
                        //ただし読み取り専用属性だったら変更不可
                        FileAttributes Attr = File.GetAttributes(OldFileName);
                        // A read-only source file is reported with its old path.
                        if ((Attr & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
                        {
                            sMessageId = StringTextEnums.E_STR_SETTINGVALUE_REMOVEVAL_ISREADONLY.ToString();
                            sAddMessageString = OldFileName;
                        }
                    }
                    //NewFileName
                    if (String.IsNullOrEmpty(sMessageId) && File.Exists(NewFileName))
                    {
                        // Any proposed name that already exists on disk stops the batch. This
                        // includes a name that is currently held by another row's file.
                        sMessageId = StringTextEnums.E_STR_MODEL_REGISTERED_OVERWRITE.ToString();
                        sAddMessageString = NewFileName;
                    }
                    //ファイルパスが長すぎないかチェック
                    if (String.IsNullOrEmpty(sMessageId))
                    {
                        // Limits are 260 characters for the full path and 256 for the file name.
                        // For example, folder "C:\img\" (7 chars) plus a 253-char name gives 260
                        // and is rejected.
                        if (NewFileName.Length >= 260 || Path.GetFileName(NewFileName).Length >= 256)
                        {
                            sMessageId = StringTextEnums.E_STR_RENAMEDLG_LONGFILENAME.ToString();
                            sAddMessageString = NewFileName;
                        }
                    }
                    //エラーメッセージ
                    if (!String.IsNullOrEmpty(sMessageId))
                    {
                        // The first failing row shows its message and returns, so no file has been
                        // moved yet.
                        MessageBoxDialogOK dlg = new MessageBoxDialogOK(sMessageId.ToString(), sAddMessageString);
                        dlg.ShowDialog();
                        dlg.Dispose();
                        return;
                    }
                }

                //ファイル名変更を行うのは例外チェックが完全に終わった後
                FileMoveThumbMenuFileRenameDialogListView();

                //最後にフォームをクローズ
                Close();
                // The caller of ShowDialog reads this value to tell a completed rename from a
                // cancel.
                DialogResult = DialogResult.OK;
            }
            catch (System.Exception)
            {
                //基本的に存在しない
                MessageBoxDialogOK dlg = new MessageBoxDialogOK("E_STR_RENAMEDLG_INVALIDNAME");
                // Exceptions raised during the checks, such as from File.GetAttributes, end up
                // here. They show the invalid-name message and leave the dialog open.
                dlg.ShowDialog();
                dlg.Dispose();
            }
        }

        /// <summary>
        /// イベント[ 名前入力ボックス入力]
        /// </summary>
        private void textBoxThumbMenuFileRenameDialogRenameDlgNameTextChanged(object sender, EventArgs e)
        {
            //ListViewの新ファイル名を編集
            EditThumbMenuFileRenameDialogListViewNewFileNameForEditEvent();
        }

        /// <summary>
        /// イベント[ 番号入力ボックスキープレス]
        /// </summary>
        private void textBoxThumbMenuFileRenameDialogRenameDlgNumberKeyPress(object sender, KeyPressEventArgs e)
        {
            // 数値(0-9)及びBackSpaceキーのみトンネル許可する
            if ('0' > e.KeyChar || '9' < e.KeyChar)
            {
                // (char)8 is Backspace. Only keystrokes are filtered, so pasted text can still
                // reach the box.
                if (e.KeyChar != (char)8)
                {
                    // Setting Handled discards the keystroke before it reaches the box.
                    e.Handled = true;
                }
            }
        }

        /// <summary>
        /// イベント[ 番号入力ボックス入力]
        /// </summary>
        private void textBoxThumbMenuFileRenameDialogRenameDlgNumberTextChanged(object sender, EventArgs e)
        {
            //ListViewの新ファイル名を編集
            EditThumbMenuFileRenameDialogListViewNewFileNameForEditEvent();
        }

        /// <summary>
        /// 画面終了時の処理
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Releases the designer component container, then lets the base form dispose its
            // controls.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// 初期化
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ThumbMenuFileRenameDialog));
            this.ctmCmnButtonThumbMenuFileRenameDialogCancel = new LanveNor.Ui.Control.CtmCmnButton();
            this.ctmCmnButtonThumbMenuFileRenameDialogOK = new LanveNor.Ui.Control.CtmCmnButton();
            this.textBoxThumbMenuFileRenameDialogRenameDlgName = new System.Windows.Forms.TextBox();
            this.textBoxThumbMenuFileRenameDialogRenameDlgNumber = new System.Windows.Forms.TextBox();
            this.listViewThumbMenuFileRenameDialog = new System.Windows.Forms.ListView();
            this.ctmShadowLabelThumbMenuFileRenameDialogRenameDlgName = new LanveNor.Ui.Control.CtmShadowLabel();
            this.ctmShadowLabelThumbMenuFileRenameDialogRenameDlgNumber = new LanveNor.Ui.Control.CtmShadowLabel();
            this.SuspendLayout();
            // 
            // ctmCmnButtonThumbMenuFileRenameDialogCancel
            // 
            this.ctmCmnButtonThumbMenuFileRenameDialogCancel.BackColor = System.Drawing.Color.Transparent;
            this.ctmCmnButtonThumbMenuFileRenameDialogCancel.clickImage = ((System.Drawing.Image)(resources.GetObject("ctmCmnButtonThumbMenuFileRenameDialogCancel.clickImage")));
            this.ctmCmnButtonThumbMenuFileRenameDialogCancel.FlatAppearance.BorderSize = 0;
            this.ctmCmnButtonThumbMenuFileRenameDialogCancel.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.ctmCmnButtonThumbMenuFileRenameDialogCancel.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.ctmCmnButtonThumbMenuFileRenameDialogCancel.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.ctmCmnButtonThumbMenuFileRenameDialogCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.ctmCmnButtonThumbMenuFileRenameDialogCancel.ForeColor = System.Drawing.Color.White;
            this.ctmCmnButtonThumbMenuFileRenameDialogCancel.Location = new System.Drawing.Point(219, 245);
            this.ctmCmnButtonThumbMenuFileRenameDialogCancel.Name = "ctmCmnButtonThumbMenuFileRenameDialogCancel";
            this.ctmCmnButtonThumbMenuFileRenameDialogCancel.nonactive = ((System.Drawing.Image)(resources.GetObject("ctmCmnButtonThumbMenuFileRenameDialogCancel.nonactive")));
            this.ctmCmnButtonThumbMenuFileRenameDialogCancel.onrolloverImage = ((System.Drawing.Image)(resources.GetObject("ctmCmnButtonThumbMenuFileRenameDialogCancel.onrolloverImage")));
            this.ctmCmnButtonThumbMenuFileRenameDialogCancel.onStayImage = ((System.Drawing.Image)(resources.GetObject("ctmCmnButtonThumbMenuFileRenameDialogCancel.onStayImage")));
            this.ctmCmnButtonThumbMenuFileRenameDialogCancel.rolloverImage = ((System.Drawing.Image)(resources.GetObject("ctmCmnButtonThumbMenuFileRenameDialogCancel.rolloverImage")));
            this.ctmCmnButtonThumbMenuFileRenameDialogCancel.Size = new System.Drawing.Size(109, 22);
            this.ctmCmnButtonThumbMenuFileRenameDialogCancel.stayImage = ((System.Drawing.Image)(resources.GetObject("ctmCmnButtonThumbMenuFileRenameDialogCancel.stayImage")));
            this.ctmCmnButtonThumbMenuFileRenameDialogCancel.Tab = false;
            this.ctmCmnButtonThumbMenuFileRenameDialogCancel.TabIndex = 4;
            this.ctmCmnButtonThumbMenuFileRenameDialogCancel.TabStop = false;
            this.ctmCmnButtonThumbMenuFileRenameDialogCancel.Text = "E_STR_RENAMEDLG_CANCEL";
            this.ctmCmnButtonThumbMenuFileRenameDialogCancel.ticked = false;
            this.ctmCmnButtonThumbMenuFileRenameDialogCancel.ToneDown = false;
            this.ctmCmnButtonThumbMenuFileRenameDialogCancel.Universal = true;
            this.ctmCmnButtonThumbMenuFileRenameDialogCancel.UseVisualStyleBackColor = false;
            this.ctmCmnButtonThumbMenuFileRenameDialogCancel.Click += new System.EventHandler(this.ctmCmnButtonThumbMenuFileRenameDialogCancel_Click);
            // 
            // ctmCmnButtonThumbMenuFileRenameDialogOK
            // 
            this.ctmCmnButtonThumbMenuFileRenameDialogOK.BackColor = System.Drawing.Color.Transparent;
            this.ctmCmnButtonThumbMenuFileRenameDialogOK.clickImage = ((System.Drawing.Image)(resources.GetObject("ctmCmnButtonThumbMenuFileRenameDialogOK.clickImage")));
            this.ctmCmnButtonThumbMenuFileRenameDialogOK.FlatAppearance.BorderSize = 0;
            this.ctmCmnButtonThumbMenuFileRenameDialogOK.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.ctmCmnButtonThumbMenuFileRenameDialogOK.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.ctmCmnButtonThumbMenuFileRenameDialogOK.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.ctmCmnButtonThumbMenuFileRenameDialogOK.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.ctmCmnButtonThumbMenuFileRenameDialogOK.ForeColor = System.Drawing.Color.White;
            this.ctmCmnButtonThumbMenuFileRenameDialogOK.Location = new System.Drawing.Point(87, 245);
            this.ctmCmnButtonThumbMenuFileRenameDialogOK.Name = "ctmCmnButtonThumbMenuFileRenameDialogOK";
            this.ctmCmnButtonThumbMenuFileRenameDialogOK.nonactive = ((System.Drawing.Image)(resources.GetObject("ctmCmnButtonThumbMenuFileRenameDialogOK.nonactive")));
            this.ctmCmnButtonThumbMenuFileRenameDialogOK.onrolloverImage = ((System.Drawing.Image)(resources.GetObject("ctmCmnButtonThumbMenuFileRenameDialogOK.onrolloverImage")));
            this.ctmCmnButtonThumbMenuFileRenameDialogOK.onStayImage = ((System.Drawing.Image)(resources.GetObject("ctmCmnButtonThumbMenuFileRenameDialogOK.onStayImage")));
            this.ctmCmnButtonThumbMenuFileRenameDialogOK.rolloverImage = ((System.Drawing.Image)(resources.GetObject("ctmCmnButtonThumbMenuFileRenameDialogOK.rolloverImage")));
            this.ctmCmnButtonThumbMenuFileRenameDialogOK.Size = new System.Drawing.Size(109, 22);
            this.ctmCmnButtonThumbMenuFileRenameDialogOK.stayImage = ((System.Drawing.Image)(resources.GetObject("ctmCmnButtonThumbMenuFileRenameDialogOK.stayImage")));
            this.ctmCmnButtonThumbMenuFileRenameDialogOK.Tab = false;
            this.ctmCmnButtonThumbMenuFileRenameDialogOK.TabIndex = 3;
            this.ctmCmnButtonThumbMenuFileRenameDialogOK.TabStop = false;
            this.ctmCmnButtonThumbMenuFileRenameDialogOK.Text = "E_STR_RENAMEDLG_OK";
            this.ctmCmnButtonThumbMenuFileRenameDialogOK.ticked = false;
            this.ctmCmnButtonThumbMenuFileRenameDialogOK.ToneDown = false;
            this.ctmCmnButtonThumbMenuFileRenameDialogOK.Universal = true;
            this.ctmCmnButtonThumbMenuFileRenameDialogOK.UseVisualStyleBackColor = false;
            this.ctmCmnButtonThumbMenuFileRenameDialogOK.Click += new System.EventHandler(this.ctmCmnButtonThumbMenuFileRenameDialogOK_Click);
            // 
            // textBoxThumbMenuFileRenameDialogRenameDlgName
            // 
            this.textBoxThumbMenuFileRenameDialogRenameDlgName.Font = new System.Drawing.Font("MS UI Gothic", 9.0F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxThumbMenuFileRenameDialogRenameDlgName.Location = new System.Drawing.Point(108, 9);
            this.textBoxThumbMenuFileRenameDialogRenameDlgName.MaxLength = 12;
            this.textBoxThumbMenuFileRenameDialogRenameDlgName.Name = "textBoxThumbMenuFileRenameDialogRenameDlgName";
            this.textBoxThumbMenuFileRenameDialogRenameDlgName.Size = new System.Drawing.Size(130, 19);
            this.textBoxThumbMenuFileRenameDialogRenameDlgName.TabIndex = 0;
            this.textBoxThumbMenuFileRenameDialogRenameDlgName.TabStop = false;
            this.textBoxThumbMenuFileRenameDialogRenameDlgName.Text = "E_STR_RENAMEDLG_IMAGE";
            this.textBoxThumbMenuFileRenameDialogRenameDlgName.TextChanged += new System.EventHandler(this.textBoxThumbMenuFileRenameDialogRenameDlgNameTextChanged);
            // 
            // textBoxThumbMenuFileRenameDialogRenameDlgNumber
            // 
            this.textBoxThumbMenuFileRenameDialogRenameDlgNumber.Font = new System.Drawing.Font("MS UI Gothic", 9.0F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxThumbMenuFileRenameDialogRenameDlgNumber.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.textBoxThumbMenuFileRenameDialogRenameDlgNumber.Location = new System.Drawing.Point(336, 9);
            this.textBoxThumbMenuFileRenameDialogRenameDlgNumber.MaxLength = 5;
            this.textBoxThumbMenuFileRenameDialogRenameDlgNumber.Name = "textBoxThumbMenuFileRenameDialogRenameDlgNumber";
            this.textBoxThumbMenuFileRenameDialogRenameDlgNumber.Size = new System.Drawing.Size(58, 19);
            this.textBoxThumbMenuFileRenameDialogRenameDlgNumber.TabIndex = 1;
            this.textBoxThumbMenuFileRenameDialogRenameDlgNumber.TabStop = false;
            this.textBoxThumbMenuFileRenameDialogRenameDlgNumber.Text = "0";
            this.textBoxThumbMenuFileRenameDialogRenameDlgNumber.TextChanged += new System.EventHandler(this.textBoxThumbMenuFileRenameDialogRenameDlgNumberTextChanged);
            this.textBoxThumbMenuFileRenameDialogRenameDlgNumber.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxThumbMenuFileRenameDialogRenameDlgNumberKeyPress);
            // 
            // listViewThumbMenuFileRenameDialog
            // 
            this.listViewThumbMenuFileRenameDialog.Font = new System.Drawing.Font("MS UI Gothic", 9.0F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.listViewThumbMenuFileRenameDialog.Location = new System.Drawing.Point(21, 35);
            this.listViewThumbMenuFileRenameDialog.Name = "listViewThumbMenuFileRenameDialog";
            this.listViewThumbMenuFileRenameDialog.Size = new System.Drawing.Size(373, 203);
            this.listViewThumbMenuFileRenameDialog.TabIndex = 2;
            this.listViewThumbMenuFileRenameDialog.TabStop = false;
            this.listViewThumbMenuFileRenameDialog.UseCompatibleStateImageBehavior = false;
            // 
            // ctmShadowLabelThumbMenuFileRenameDialogRenameDlgName
            // 
            this.ctmShadowLabelThumbMenuFileRenameDialogRenameDlgName.BackColor = System.Drawing.Color.Transparent;
            this.ctmShadowLabelThumbMenuFileRenameDialogRenameDlgName.Location = new System.Drawing.Point(0, 12);
            this.ctmShadowLabelThumbMenuFileRenameDialogRenameDlgName.Name = "ctmShadowLabelThumbMenuFileRenameDialogRenameDlgName";
            this.ctmShadowLabelThumbMenuFileRenameDialogRenameDlgName.Shadow = true;
            this.ctmShadowLabelThumbMenuFileRenameDialogRenameDlgName.Size = new System.Drawing.Size(99, 20);
            this.ctmShadowLabelThumbMenuFileRenameDialogRenameDlgName.TabIndex = 5;
            this.ctmShadowLabelThumbMenuFileRenameDialogRenameDlgName.Text = "E_STR_RENAMEDLG_NAME";
            this.ctmShadowLabelThumbMenuFileRenameDialogRenameDlgName.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.ctmShadowLabelThumbMenuFileRenameDialogRenameDlgName.TextColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.ctmShadowLabelThumbMenuFileRenameDialogRenameDlgName.TextFont = new System.Drawing.Font("Verdana", 7F);
            // 
            // ctmShadowLabelThumbMenuFileRenameDialogRenameDlgNumber
            // 
            this.ctmShadowLabelThumbMenuFileRenameDialogRenameDlgNumber.BackColor = System.Drawing.Color.Transparent;
            this.ctmShadowLabelThumbMenuFileRenameDialogRenameDlgNumber.Location = new System.Drawing.Point(241, 12);
            this.ctmShadowLabelThumbMenuFileRenameDialogRenameDlgNumber.Name = "ctmShadowLabelThumbMenuFileRenameDialogRenameDlgNumber";
            this.ctmShadowLabelThumbMenuFileRenameDialogRenameDlgNumber.Shadow = true;
            this.ctmShadowLabelThumbMenuFileRenameDialogRenameDlgNumber.Size = new System.Drawing.Size(85, 20);
            this.ctmShadowLabelThumbMenuFileRenameDialogRenameDlgNumber.TabIndex = 5;
            this.ctmShadowLabelThumbMenuFileRenameDialogRenameDlgNumber.Text = "E_STR_RENAMEDLG_NUMBER";
            this.ctmShadowLabelThumbMenuFileRenameDialogRenameDlgNumber.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.ctmShadowLabelThumbMenuFileRenameDialogRenameDlgNumber.TextColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.ctmShadowLabelThumbMenuFileRenameDialogRenameDlgNumber.TextFont = new System.Drawing.Font("Verdana", 7F);
            // 
            // ThumbMenuFileRenameDialog
            // 
            this.AcceptButton = this.ctmCmnButtonThumbMenuFileRenameDialogOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.ClientSize = new System.Drawing.Size(416, 278);
            this.Controls.Add(this.ctmShadowLabelThumbMenuFileRenameDialogRenameDlgNumber);
            this.Controls.Add(this.ctmShadowLabelThumbMenuFileRenameDialogRenameDlgName);
            this.Controls.Add(this.textBoxThumbMenuFileRenameDialogRenameDlgNumber);
            this.Controls.Add(this.textBoxThumbMenuFileRenameDialogRenameDlgName);
            this.Controls.Add(this.ctmCmnButtonThumbMenuFileRenameDialogCancel);
            this.Controls.Add(this.ctmCmnButtonThumbMenuFileRenameDialogOK);
            this.Controls.Add(this.listViewThumbMenuFileRenameDialog);
            this.Name = "ThumbMenuFileRenameDialog";
            this.Text = "E_STR_RENAMEDLG_TITLE";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// 入力項目初期化
        /// </summary>
        private void InitializeComponentThumbMenuFileRenameDialogInputItem()
        {
            //入力内容を文字列表から検索
            StringTxtData StrDataTemp = Utility.GetStringTxt4Control(textBoxThumbMenuFileRenameDialogRenameDlgName.Text);
            // Replaces the designer placeholder key with its string-table text. This fires
            // TextChanged, which rewrites the list while it is still empty.
            textBoxThumbMenuFileRenameDialogRenameDlgName.Text = StrDataTemp.Text;
        }

        /// <summary>
        /// ListViewプロパティ初期化
        /// </summary>
        private void InitializeComponentThumbMenuFileRenameDialogListViewProperty()
        {
            listViewThumbMenuFileRenameDialog.GridLines = true;
            // Details view is needed for the two columns and grid lines to show.
            listViewThumbMenuFileRenameDialog.View = System.Windows.Forms.View.Details;
            listViewThumbMenuFileRenameDialog.Scrollable = true;

            ColumnHeader columnhKindName = new ColumnHeader();
            ColumnHeader columnhMaxProc = new ColumnHeader();
            //入力内容を文字列表から検索
            StringTxtData StrDataTemp = Utility.GetStringTxt4Control("E_STR_RENAMEDLG_LIST_NAME");
            columnhKindName.Text = StrDataTemp.Text;
            // Two 170-pixel columns fill 340 of the list's 373-pixel width.
            columnhKindName.Width = 170;
            StrDataTemp = Utility.GetStringTxt4Control("E_STR_RENAMEDLG_LIST_CHANGE");
            columnhMaxProc.Text = StrDataTemp.Text;
            columnhMaxProc.Width = 170;

            // The order here fixes the SubItems indexes used everywhere else: current name first,
            // proposed name second.
            ColumnHeader[] aColumnhTemp = { columnhKindName, columnhMaxProc };
            listViewThumbMenuFileRenameDialog.Columns.AddRange(aColumnhTemp);
        }

        /// <summary>
        /// ListViewアイテム追加(すべて選択の場合に使用)
        /// </summary>
        private void InitializeComponentThumbMenuFileRenameDialogListViewItemAddSelectAll(string sFileFolderFullPath)
        {
            // A missing folder leaves the list untouched.
            if (!Directory.Exists(sFileFolderFullPath))
            {
                return;
            }

            //(一応)指定フォルダパス内の画像ファイルを取得→ListViewにアイテム追加
            string ToBeSearchedChar = ".*\\.jpg|.*\\.JPG|.*\\.jpeg|.*\\.JPEG|.*\\.tif|.*\\.TIF|.*\\.tiff|.*\\.TIFF|.*\\.x3f|.*\\.X3F" +
                                      "|.*\\.x3i|.*\\.X3I|.*\\.avi|.*\\.AVI";

            // Matches the listed extensions in lower- or upper-case form against each full path
            // returned by Directory.GetFiles.
            Regex Rgx = new Regex(ToBeSearchedChar);
            var Files = from file in Directory.GetFiles(sFileFolderFullPath) where Rgx.IsMatch(file) select file;

            //ListViewの新ファイル名を編集
            EditThumbMenuFileRenameDialogListViewNewFileNameForInitialize(Files);
        }

        /// <summary>
        /// ListViewの新ファイル名を編集(初期表示時に使用)
        /// </summary>
        private void EditThumbMenuFileRenameDialogListViewNewFileNameForInitialize(IEnumerable<string> sImageFileList)
        {
            // Initial numbering always starts at 0, matching the number box's default "0". For
            // example, prefix "IMG" with a.jpg and b.tif gives IMG0.jpg and IMG1.tif.
            string[] aFileArray = { "", "" };
            int cnt = 0;
            // Clearing first keeps repeated calls from duplicating rows.
            listViewThumbMenuFileRenameDialog.Items.Clear();
            foreach (string sAbsolutePath in sImageFileList)
            {
                aFileArray[0] = Path.GetFileName(sAbsolutePath);
                // The original extension is appended, so later edits can recover it from the
                // proposed name.
                aFileArray[1] = textBoxThumbMenuFileRenameDialogRenameDlgName.Text + cnt.ToString() + Path.GetExtension(sAbsolutePath);

                listViewThumbMenuFileRenameDialog.Items.Add(new ListViewItem(aFileArray));
                cnt++;
            }
        }

        /// <summary>
        /// ダイアログ初期化(単一選択の場合に使用)
        /// </summary>
        private void InitializeComponentThumbMenuFileRenameDialogSelectUnit(List<string> sImageFileList)
        {
            //一応
            foreach (var obj in sImageFileList)
            {
                // Only the first path's folder is taken, and every row is later resolved against
                // it. An empty list leaves m_sFileFullPath null.
                m_sFileFullPath = Path.GetDirectoryName(obj);
                // The trailing separator lets a bare file name be appended directly to form a full
                // path.
                m_sFileFullPath += Path.DirectorySeparatorChar;
                break;
            }

            //コントロール初期化
            InitializeComponentThumbMenuFileRenameDialogInputItem();            //入力項目初期化
            // Headers are added before rows are filled.
            InitializeComponentThumbMenuFileRenameDialogListViewProperty();     //ListViewプロパティ初期化

            //フォルダ内画像ファイルを取得 → ListViewにアイテム追加
            InitializeComponentThumbMenuFileRenameDialogListViewItemAddSelectUnit(sImageFileList);
        }

        /// <summary>
        /// ListViewアイテム追加(単一選択の場合に使用)
        /// </summary>
        private void InitializeComponentThumbMenuFileRenameDialogListViewItemAddSelectUnit(IEnumerable<string> sImageFileList)
        {
            //ListViewの新ファイル名を編集
            EditThumbMenuFileRenameDialogListViewNewFileNameForInitialize(sImageFileList);
        }

        /// <summary>
        /// ListViewの新ファイル名を編集(エディットボックス入力のイベントで使用)
        /// </summary>
        private void EditThumbMenuFileRenameDialogListViewNewFileNameForEditEvent()
        {
            // An empty box, or text that fails to parse, leaves the start number at 0. With
            // MaxLength 5, the largest typed value is 99999.
            int cnt = 0;
            if (textBoxThumbMenuFileRenameDialogRenameDlgNumber.Text != "")
            {
                int.TryParse(textBoxThumbMenuFileRenameDialogRenameDlgNumber.Text, out cnt);
            }

            foreach (ListViewItem ListViewItemTemp in listViewThumbMenuFileRenameDialog.Items)
            {
                // The extension comes from the current proposed name, which has carried the
                // original extension since the initial fill.
                string ExtensionTemp = Path.GetExtension(ListViewItemTemp.SubItems[1].Text);
                // For example, prefix "trip" with number 7 gives trip7.jpg, trip8.jpg and so on,
                // in row order.
                ListViewItemTemp.SubItems[1].Text = textBoxThumbMenuFileRenameDialogRenameDlgName.Text + cnt.ToString() + ExtensionTemp;
                cnt++;
            }
        }

        /// <summary>
        ///ファイル名一括変更があった場合
        /// </summary>
        private void FileMoveThumbMenuFileRenameDialogListView()
        {
            // Files are moved in list order, after the OK handler's checks have passed for every
            // row.
            try
            {
                string OldFileName;
                string NewFileName;
                foreach (ListViewItem ListViewItemTemp in listViewThumbMenuFileRenameDialog.Items)
                {
                    OldFileName = m_sFileFullPath + ListViewItemTemp.SubItems[0].Text;
                    NewFileName = m_sFileFullPath + ListViewItemTemp.SubItems[1].Text;
                    // A failing move stops the loop at that row, and files moved before it keep
                    // their new names.
                    File.Move(OldFileName, NewFileName);
                }

            }
            catch (System.Exception e)
            {
                // Shows the exception's own message text rather than a string-table key. The
                // exception does not propagate, so the OK handler still closes with
                // DialogResult.OK.
                MessageBoxDialogOK dlg = new MessageBoxDialogOK(e.Message);
                dlg.ShowDialog();
                dlg.Dispose();
            }
        }
        #endregion
    }
}
