using System;
using System.Diagnostics.CodeAnalysis;
using LanveNor.Common;
using LanveNor.Ui.Control;
using LanveNor.Ui.Forms;

namespace LanveNor.Ui.Forms
{
    public class ThumbContextRenameDialog : CtmDialog
    {
        /// <summary> 
        /// 必要なデザイナー変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        string m_sFileNameFull;
        string m_sFileName;
        private LanveNor.Ui.Control.CtmShadowLabel ctmShadowLabelThumbContextRenameDialogFileName;
        private LanveNor.Ui.Control.CtmShadowLabel ctmShadowLabelThumbContextRenameDialogTitle;
        private System.Windows.Forms.TextBox textBoxThumbContextRenameDialogFileName;
        protected LanveNor.Ui.Control.CtmCmnButton ctmCmnButtonThumbContextRenameDialogCancel;
        protected LanveNor.Ui.Control.CtmCmnButton ctmCmnButtonThumbContextRenameDialogOK;

        public ThumbContextRenameDialog()
        {
            // この呼び出しはデザイナーで必要です。
            InitializeComponent();
            initialzeMinMaxControl();
            foreach (System.Windows.Forms.Control item in this.Controls)
            {
                item.TabIndex = 0;
                item.TabStop = false;
            }
        }

        public ThumbContextRenameDialog(string sFileNameFull)
        {
            InitializeComponent();
            initialzeMinMaxControl();
            InitializeComponentThumbContextRenameDialog(sFileNameFull);
            
            foreach (System.Windows.Forms.Control item in this.Controls)
            {
                item.TabIndex = 0;
                item.TabStop = false;
            }

            EnterKeyDown += ctmCmnButtonThumbContextRenameDialogOK_Click; ;
        }

        ~ThumbContextRenameDialog()
        {
        }


        #region イベント
        private void ctmCmnButtonThumbContextRenameDialogCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void ctmCmnButtonThumbContextRenameDialogOK_Click(object sender, EventArgs e)
        {
            if (textBoxThumbContextRenameDialogFileName.Text.IndexOfAny(new char[] { '\\', '/', ':', '*', '?', '"', '<', '>', '|' }) != -1)//ファイル名には使えない記号
            {
                MessageBoxDialogOK ErrorMessageBox = new MessageBoxDialogOK("E_STR_RENAMEDLG_INVALIDNAME", (string)null);
                ErrorMessageBox.ShowDialog();
                ErrorMessageBox.Dispose();
            }
            else
            {
                try
                {
                    FileMoveThumbContextFileRenameDialogListView();
                    Close();
                }
                catch (Exception)
                {
                    // エラーが起きたらエラーメッセージを出し、ダイアログを閉じない
                    MessageBoxDialogOK messageBox = new MessageBoxDialogOK("E_STR_THUMB_MESSAGE_NOTCREATEFILE", (string)null);
                    messageBox.ShowDialog();
                    messageBox.Dispose();
                }
            }
        }
        #endregion

        #region ユーザー生成メソッド
        /// <summary>
        /// 使用されているリソースにすべてアンマネージ コードをクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Windows フォーム デザイナーで生成されたコード
        /// <summary>
        /// デザイナー サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディターで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ThumbContextRenameDialog));
            this.ctmShadowLabelThumbContextRenameDialogFileName = new LanveNor.Ui.Control.CtmShadowLabel();
            this.ctmShadowLabelThumbContextRenameDialogTitle = new LanveNor.Ui.Control.CtmShadowLabel();
            this.textBoxThumbContextRenameDialogFileName = new System.Windows.Forms.TextBox();
            this.ctmCmnButtonThumbContextRenameDialogCancel = new LanveNor.Ui.Control.CtmCmnButton();
            this.ctmCmnButtonThumbContextRenameDialogOK = new LanveNor.Ui.Control.CtmCmnButton();
            this.SuspendLayout();
            // 
            // ctmShadowLabelThumbContextRenameDialogFileName
            // 
            this.ctmShadowLabelThumbContextRenameDialogFileName.BackColor = System.Drawing.Color.Transparent;
            this.ctmShadowLabelThumbContextRenameDialogFileName.Font = new System.Drawing.Font("Verdana", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ctmShadowLabelThumbContextRenameDialogFileName.Location = new System.Drawing.Point(18, 19);
            this.ctmShadowLabelThumbContextRenameDialogFileName.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.ctmShadowLabelThumbContextRenameDialogFileName.Name = "ctmShadowLabelThumbContextRenameDialogFileName";
            this.ctmShadowLabelThumbContextRenameDialogFileName.Shadow = true;
            this.ctmShadowLabelThumbContextRenameDialogFileName.Size = new System.Drawing.Size(274, 18);
            this.ctmShadowLabelThumbContextRenameDialogFileName.TabIndex = 0;
            this.ctmShadowLabelThumbContextRenameDialogFileName.TabStop = false;
            this.ctmShadowLabelThumbContextRenameDialogFileName.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.ctmShadowLabelThumbContextRenameDialogFileName.TextColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.ctmShadowLabelThumbContextRenameDialogFileName.TextFont = new System.Drawing.Font("Verdana", 7F);
            // 
            // ctmShadowLabelThumbContextRenameDialogTitle
            // 
            this.ctmShadowLabelThumbContextRenameDialogTitle.BackColor = System.Drawing.Color.Transparent;
            this.ctmShadowLabelThumbContextRenameDialogTitle.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ctmShadowLabelThumbContextRenameDialogTitle.Location = new System.Drawing.Point(0, 68);
            this.ctmShadowLabelThumbContextRenameDialogTitle.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.ctmShadowLabelThumbContextRenameDialogTitle.Name = "ctmShadowLabelThumbContextRenameDialogTitle";
            this.ctmShadowLabelThumbContextRenameDialogTitle.Shadow = true;
            this.ctmShadowLabelThumbContextRenameDialogTitle.Size = new System.Drawing.Size(110, 15);
            this.ctmShadowLabelThumbContextRenameDialogTitle.TabIndex = 0;
            this.ctmShadowLabelThumbContextRenameDialogTitle.TabStop = false;
            this.ctmShadowLabelThumbContextRenameDialogTitle.Text = "E_STR_RENAMEDLG_THUMB_FILE";
            this.ctmShadowLabelThumbContextRenameDialogTitle.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.ctmShadowLabelThumbContextRenameDialogTitle.TextColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.ctmShadowLabelThumbContextRenameDialogTitle.TextFont = new System.Drawing.Font("Verdana", 7F);
            // 
            // textBoxThumbContextRenameDialogFileName
            // 
            this.textBoxThumbContextRenameDialogFileName.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxThumbContextRenameDialogFileName.Location = new System.Drawing.Point(114, 62);
            this.textBoxThumbContextRenameDialogFileName.Name = "textBoxThumbContextRenameDialogFileName";
            this.textBoxThumbContextRenameDialogFileName.Size = new System.Drawing.Size(175, 21);
            this.textBoxThumbContextRenameDialogFileName.TabIndex = 0;
            // 
            // ctmCmnButtonThumbContextRenameDialogCancel
            // 
            this.ctmCmnButtonThumbContextRenameDialogCancel.BackColor = System.Drawing.Color.Transparent;
            this.ctmCmnButtonThumbContextRenameDialogCancel.bSeton = false;
            this.ctmCmnButtonThumbContextRenameDialogCancel.clickImage = ((System.Drawing.Image)(resources.GetObject("ctmCmnButtonThumbContextRenameDialogCancel.clickImage")));
            this.ctmCmnButtonThumbContextRenameDialogCancel.ePicerMode = LanveNor.Common.E_SELF_ADJ.E_SELF_ADJ_NONE;
            this.ctmCmnButtonThumbContextRenameDialogCancel.FlatAppearance.BorderSize = 0;
            this.ctmCmnButtonThumbContextRenameDialogCancel.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.ctmCmnButtonThumbContextRenameDialogCancel.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.ctmCmnButtonThumbContextRenameDialogCancel.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.ctmCmnButtonThumbContextRenameDialogCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.ctmCmnButtonThumbContextRenameDialogCancel.ForeColor = System.Drawing.Color.White;
            this.ctmCmnButtonThumbContextRenameDialogCancel.Location = new System.Drawing.Point(168, 114);
            this.ctmCmnButtonThumbContextRenameDialogCancel.Name = "ctmCmnButtonThumbContextRenameDialogCancel";
            this.ctmCmnButtonThumbContextRenameDialogCancel.nonactive = ((System.Drawing.Image)(resources.GetObject("ctmCmnButtonThumbContextRenameDialogCancel.nonactive")));
            this.ctmCmnButtonThumbContextRenameDialogCancel.onrolloverImage = ((System.Drawing.Image)(resources.GetObject("ctmCmnButtonThumbContextRenameDialogCancel.onrolloverImage")));
            this.ctmCmnButtonThumbContextRenameDialogCancel.onStayImage = ((System.Drawing.Image)(resources.GetObject("ctmCmnButtonThumbContextRenameDialogCancel.onStayImage")));
            this.ctmCmnButtonThumbContextRenameDialogCancel.rolloverImage = ((System.Drawing.Image)(resources.GetObject("ctmCmnButtonThumbContextRenameDialogCancel.rolloverImage")));
            this.ctmCmnButtonThumbContextRenameDialogCancel.Size = new System.Drawing.Size(109, 22);
            this.ctmCmnButtonThumbContextRenameDialogCancel.stayImage = ((System.Drawing.Image)(resources.GetObject("ctmCmnButtonThumbContextRenameDialogCancel.stayImage")));
            this.ctmCmnButtonThumbContextRenameDialogCancel.Tab = false;
            this.ctmCmnButtonThumbContextRenameDialogCancel.TabIndex = 2;
            this.ctmCmnButtonThumbContextRenameDialogCancel.TabStop = false;
            this.ctmCmnButtonThumbContextRenameDialogCancel.Text = "E_STR_RENAMEDLG_CANCEL";
            this.ctmCmnButtonThumbContextRenameDialogCancel.ticked = false;
            this.ctmCmnButtonThumbContextRenameDialogCancel.ToneDown = false;
            this.ctmCmnButtonThumbContextRenameDialogCancel.Universal = true;
            this.ctmCmnButtonThumbContextRenameDialogCancel.UseVisualStyleBackColor = false;
            this.ctmCmnButtonThumbContextRenameDialogCancel.Click += new System.EventHandler(this.ctmCmnButtonThumbContextRenameDialogCancel_Click);
            // 
            // ctmCmnButtonThumbContextRenameDialogOK
            // 
            this.ctmCmnButtonThumbContextRenameDialogOK.BackColor = System.Drawing.Color.Transparent;
            this.ctmCmnButtonThumbContextRenameDialogOK.bSeton = false;
            this.ctmCmnButtonThumbContextRenameDialogOK.clickImage = ((System.Drawing.Image)(resources.GetObject("ctmCmnButtonThumbContextRenameDialogOK.clickImage")));
            this.ctmCmnButtonThumbContextRenameDialogOK.ePicerMode = LanveNor.Common.E_SELF_ADJ.E_SELF_ADJ_NONE;
            this.ctmCmnButtonThumbContextRenameDialogOK.FlatAppearance.BorderSize = 0;
            this.ctmCmnButtonThumbContextRenameDialogOK.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.ctmCmnButtonThumbContextRenameDialogOK.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.ctmCmnButtonThumbContextRenameDialogOK.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.ctmCmnButtonThumbContextRenameDialogOK.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.ctmCmnButtonThumbContextRenameDialogOK.ForeColor = System.Drawing.Color.White;
            this.ctmCmnButtonThumbContextRenameDialogOK.Location = new System.Drawing.Point(36, 114);
            this.ctmCmnButtonThumbContextRenameDialogOK.Name = "ctmCmnButtonThumbContextRenameDialogOK";
            this.ctmCmnButtonThumbContextRenameDialogOK.nonactive = ((System.Drawing.Image)(resources.GetObject("ctmCmnButtonThumbContextRenameDialogOK.nonactive")));
            this.ctmCmnButtonThumbContextRenameDialogOK.onrolloverImage = ((System.Drawing.Image)(resources.GetObject("ctmCmnButtonThumbContextRenameDialogOK.onrolloverImage")));
            this.ctmCmnButtonThumbContextRenameDialogOK.onStayImage = ((System.Drawing.Image)(resources.GetObject("ctmCmnButtonThumbContextRenameDialogOK.onStayImage")));
            this.ctmCmnButtonThumbContextRenameDialogOK.rolloverImage = ((System.Drawing.Image)(resources.GetObject("ctmCmnButtonThumbContextRenameDialogOK.rolloverImage")));
            this.ctmCmnButtonThumbContextRenameDialogOK.Size = new System.Drawing.Size(109, 22);
            this.ctmCmnButtonThumbContextRenameDialogOK.stayImage = ((System.Drawing.Image)(resources.GetObject("ctmCmnButtonThumbContextRenameDialogOK.stayImage")));
            this.ctmCmnButtonThumbContextRenameDialogOK.Tab = false;
            this.ctmCmnButtonThumbContextRenameDialogOK.TabIndex = 1;
            this.ctmCmnButtonThumbContextRenameDialogOK.TabStop = false;
            this.ctmCmnButtonThumbContextRenameDialogOK.Text = "E_STR_RENAMEDLG_OK";
            this.ctmCmnButtonThumbContextRenameDialogOK.ticked = false;
            this.ctmCmnButtonThumbContextRenameDialogOK.ToneDown = false;
            this.ctmCmnButtonThumbContextRenameDialogOK.Universal = true;
            this.ctmCmnButtonThumbContextRenameDialogOK.UseVisualStyleBackColor = false;
            this.ctmCmnButtonThumbContextRenameDialogOK.Click += new System.EventHandler(this.ctmCmnButtonThumbContextRenameDialogOK_Click);
            // 
            // ThumbContextRenameDialog
            // 
            this.AcceptButton = this.ctmCmnButtonThumbContextRenameDialogOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.ClientSize = new System.Drawing.Size(311, 144);
            this.Controls.Add(this.ctmCmnButtonThumbContextRenameDialogCancel);
            this.Controls.Add(this.ctmCmnButtonThumbContextRenameDialogOK);
            this.Controls.Add(this.textBoxThumbContextRenameDialogFileName);
            this.Controls.Add(this.ctmShadowLabelThumbContextRenameDialogTitle);
            this.Controls.Add(this.ctmShadowLabelThumbContextRenameDialogFileName);
            this.Name = "ThumbContextRenameDialog";
            this.Text = "E_STR_RENAMEDLG_THUMB_TITLE";
            this.ResumeLayout(false);
            this.PerformLayout();

        }


        /// <summary>
        /// ファイルパスをローカル変数にセットし、テキストボックスに拡張子を除いたファイル名をセットする
        /// </summary>
        /// <param name="sFileNameFull">対象ファイルのフルパス</param>
        private void InitializeComponentThumbContextRenameDialog(string sFileNameFull)
        {
            m_sFileNameFull = sFileNameFull;
            m_sFileName = System.IO.Path.GetFileName(sFileNameFull);
            ctmShadowLabelThumbContextRenameDialogFileName.Text = m_sFileName;
            textBoxThumbContextRenameDialogFileName.Text = System.IO.Path.GetFileNameWithoutExtension(m_sFileName);
            m_sFileName = textBoxThumbContextRenameDialogFileName.Text;
        }
        #endregion Windows フォーム デザイナーで生成されたコード

        /// <summary>
        /// ThumbContextMenuControlにて、ファイルの選択している所の名前を読み込み、ファイル名をリネームする
        /// </summary>
        private void FileMoveThumbContextFileRenameDialogListView()
        {
            //ファイルパス__フルパス
            string sOldFullPath = m_sFileNameFull;//現在のファイルパス
            string sNewFullPath = m_sFileNameFull;//新規のファイルパス

            if(string.IsNullOrEmpty(textBoxThumbContextRenameDialogFileName.Text))
            {
                //文字がが何も入っていないためなにもしない。
                return;
            }

            // 現在のパスにあるファイル名をnewFileNameに変更する。
            if (m_sFileName != "")
            {
                sNewFullPath = System.IO.Path.GetDirectoryName(sOldFullPath) + System.IO.Path.DirectorySeparatorChar + textBoxThumbContextRenameDialogFileName.Text + System.IO.Path.GetExtension(sOldFullPath);
            }
            else
            {
                sNewFullPath = System.IO.Path.GetDirectoryName(sOldFullPath) + System.IO.Path.DirectorySeparatorChar + textBoxThumbContextRenameDialogFileName.Text + System.IO.Path.GetExtension(sOldFullPath);
            }

            string sStringValue = null;
            string sFullPath = null;

            // ReadOnly のチェック
            if (System.IO.File.Exists(sOldFullPath))
            {
                System.IO.FileAttributes eFileAttributes = System.IO.File.GetAttributes(sOldFullPath);
                if ((eFileAttributes & System.IO.FileAttributes.ReadOnly) == System.IO.FileAttributes.ReadOnly) // 読み取り専用属性チェック
                {
                    sStringValue = StringTextEnums.STR_E_CANT_READAONLY.ToString();
                    sFullPath = sOldFullPath;
                }
            }

            // 同名チェック
            if (string.IsNullOrEmpty(sStringValue))
            {
                if (System.IO.File.Exists(sNewFullPath))
                {
                    sStringValue = StringTextEnums.STR_E_ALREADY_EXIST_FILENAME.ToString();
                    sFullPath = sNewFullPath;
                }
            }

            // ファイル名変換後のファイルパスの長さチェック
            if (string.IsNullOrEmpty(sStringValue))
            {
                // ファイルパス長が260文字以上 もしくは ファイル名長が256文字以上
                if (sNewFullPath.Length >= 260 || System.IO.Path.GetFileName(sNewFullPath).Length >= 256)
                {
                    sStringValue = StringTextEnums.STR_E_DONT_ANALYSIS_LONG_BLM_FILE_PATH.ToString();
                    sFullPath = sNewFullPath;
                }
            }

            if (!string.IsNullOrEmpty(sStringValue)) // エラーメッセージ
            {
                MessageBoxDialogOK ErrorMessageBox = new MessageBoxDialogOK(sStringValue.ToString(), sFullPath);
                ErrorMessageBox.ShowDialog();
                ErrorMessageBox.Dispose();
            }
            else
            {
                System.IO.File.Move(sOldFullPath, sNewFullPath);//ファイル移動と名前変更
            }
        }
    }
}
