/*
 * A batch-settings dialog that shows one of two panels, color or mono, inside a single host panel
 * and swaps them on request. Capability and AdjustParam are forwarded to both panels, so whichever
 * one is shown holds the same data. makeFileList and getFileCount walk the shared list view and
 * select thumbnails by file type, lock state, mono flag and an EmSelectImage mode. exit and cancel
 * set DialogResult, close the form and dispose both panels. OnFormClosed also disposes any panel
 * not yet disposed, because the hidden panel is not a child of the form.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using LanveNor.Manager.ImageProcessingManager;
using LanveNor.Manager.PreferenceManager;
using LanveNor.Ui.View;

namespace LanveNor.Ui.Forms
{
    /// <summary>
    /// 一括設定ダイアログクラスです。
    /// </summary>
    public class BatchSettingDialog : CtmDialog
    {
        /// <summary>	カレントカラーが格納されたCtmListView(CtmImageViewer用)	</summary>
        private CtmListView m_clv;

        /// <summary>
        /// Setter only, and both panels must exist first, so set this after the constructor; the
        /// value also goes to the two panels.
        /// </summary>
        public ClassDllCapabilityData Capability
        {
            set
            {
                m_SettingColor.Capability = value;
                m_SettingMono.Capability = value;
                m_clsDllCapabilityData = value;
            }
        }

        /// <summary>
        /// Same pattern as Capability: one assignment reaches both panels and the field.
        /// </summary>
        public ClassAdjustmentParameters AdjustParam
        {
            set
            {
                m_SettingColor.AdjustParam = value;
                m_SettingMono.AdjustParam = value;
                m_clsAdjustmentParameters = value;
            }
        }

        /// <summary>	カラー用調整モードパネルクラス	</summary>
        private SettingColor m_SettingColor;

        /// <summary>	モノクロ用調整モードパネルクラス	</summary>
        private SettingMono m_SettingMono;

        /// <summary>	DLL機能情報	</summary>
        private ClassDllCapabilityData m_clsDllCapabilityData;

        /// <summary>	調整データクラス	</summary>
        private ClassAdjustmentParameters m_clsAdjustmentParameters;

        /// <summary>
        /// コンストラクタです。
        /// </summary>
        public BatchSettingDialog(CtmListView ctmListView)
        {
            // Must come first, because it creates panel, which later steps add to.
            InitializeComponent();
            initialzeMinMaxControl();

            m_clv = ctmListView;

            m_SettingColor = new SettingColor(this, m_clv);
            m_SettingMono = new SettingMono(this, m_clv);

            // The color panel is shown first, so the form takes its size; the mono panel is
            // created but not attached.
            this.ClientSize = m_SettingColor.Size;
            this.panel.Controls.Add(m_SettingColor);

            m_SettingColor.batchSetting = true;
            m_SettingMono.batchSetting = true;

            // Only direct children of the form are changed here; controls nested inside panel keep
            // their own tab settings.
            foreach (System.Windows.Forms.Control control in this.Controls)
            {
                control.TabIndex = 0;
                control.TabStop = false;
            }
        }

        /// <summary>
        /// 「一括設定」ダイアログのロード時処理を実行します。
        /// </summary>
        private void BatchSettingDialog_Load(object sender, EventArgs e)
        {
            // Fills the color panel because it is the panel shown at load.
            m_SettingColor.setCbPaletteParamBatch();
        }

        /// <summary>
        /// 「一括設定」ダイアログを非表示にします。
        /// </summary>
        public void viewHide()
        {
            Hide();
        }

        /// <summary>
        /// 「一括設定」ダイアログを表示します。
        /// </summary>
        public void viewShow()
        {
            Show();
        }

        /// <summary>
        /// 「一括設定」ダイアログにカラータブを表示します。
        /// </summary>
        public void viewColor()
        {
            // Assumes panel holds exactly one child and compares by reference; if the color panel
            // is already shown, nothing is reloaded.
            if ((object)this.panel.Controls[0] != (object)this.m_SettingColor)
            {
                // RemoveAt only detaches the other panel without disposing it, so it can be
                // attached again later.
                this.panel.Controls.RemoveAt(0);
                this.panel.Controls.Add(this.m_SettingColor);
                this.m_SettingColor.setCbPaletteParamBatch();
            }
        }

        /// <summary>
        /// 「一括設定」ダイアログにモノクロタブを表示します。
        /// </summary>
        public void viewMono()
        {
            if ((object)this.panel.Controls[0] != (object)this.m_SettingMono)
            {
                this.panel.Controls.RemoveAt(0);
                this.panel.Controls.Add(this.m_SettingMono);
                this.m_SettingMono.setCbPaletteParamBatch();
            }
        }

        /// <summary>
        /// A detached panel is not in the form's control tree, so disposing the form would not
        /// reach it; IsDisposed guards against a second disposal by exit or cancel.
        /// </summary>
        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            base.OnFormClosed(e);

            if (!this.m_SettingColor.IsDisposed)
            {
                this.m_SettingColor.Dispose();
            }

            if (!this.m_SettingMono.IsDisposed)
            {
                this.m_SettingMono.Dispose();
            }
        }

        /// <summary>
        /// 終了ボタンです。
        /// </summary>
        public void exit()
        {
            // Callers of a modal ShowDialog see OK here and Cancel from cancel.
            this.DialogResult = DialogResult.OK;
            this.Close();

            m_SettingColor.Dispose();
            m_SettingMono.Dispose();
        }

        /// <summary>
        /// キャンセルボタンです。
        /// </summary>
        public void cancel()
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
            m_SettingColor.Dispose();
            m_SettingMono.Dispose();
        }

        /// <summary>
        /// 一括設定対象のサムネイル一覧作成メソッドです。
        /// </summary>
        /// <param name="imageKind">	source/cache/marksource/A/B	</param>
        /// <param name="fileList">	処理対象のサムネイル一覧	</param>
        /// <param name="mono">	fosdata.Mono	</param>
        public void makeFileList(EmSelectImage imageKind, List<Int32> fileList, Boolean mono)
        {
            // The caller's list is cleared first, so it ends up holding only indices found by this
            // call.
            fileList.Clear();

            for (int i = 0; i < m_clv.Items.Count; i++)
            {
                //x拡張子が対象外なら対象にしない
                string fileType = m_clv.Items[i].imageFileInfoItem.imageFileInfo.FileType.ToString();
                // FileType is matched by its enum name; only these four types can be
                // batch-processed.
                if ((fileType == "FOVb") ||
                    (fileType == "FOVi") ||
                    (fileType == "DNG_Process6_Still") ||
                    (fileType == "DNG_Process6_Frame"))
                {
                    // Locked items are never included, whatever the mode.
                    Boolean lockflg = m_clv.Items[i].Lock;
                    if (lockflg == false)
                    {
                        // Only items whose Mono flag equals the requested one are taken, so color
                        // and mono targets are gathered separately.
                        if (m_clv.Items[i].Mono == mono)
                        {
                            switch (imageKind)
                            {
                                case EmSelectImage.ALL_SOURCE:
                                    fileList.Add(i);
                                    break;
                                case EmSelectImage.MARK_SOURCE:
                                    if (m_clv.Items[i].Mark == true)
                                    {
                                        fileList.Add(i);
                                    }
                                    break;
                                // SELECT_SOURCE and any unlisted mode both fall back to the
                                // selected items.
                                case EmSelectImage.SELECT_SOURCE:
                                default:
                                    if (m_clv.Items[i].Selected == true)
                                    {
                                        fileList.Add(i);
                                    }
                                    break;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 一括設定対象のサムネイル数取得メソッドです。
        /// </summary>
        /// <param name="imageKind">	source/cache/marksource/A/B	</param>
        /// <param name="mono">	fosdata.Mono	</param>
        public Int32 getFileCount(EmSelectImage imageKind, Boolean mono)
        {
            // Applies the same filters as makeFileList, so for a listed mode the count equals that
            // list's length.
            Int32 count = 0;

            for (int i = 0; i < m_clv.Items.Count; i++)
            {
                //x拡張子が対象外なら対象にしない
                string fileType = m_clv.Items[i].imageFileInfoItem.imageFileInfo.FileType.ToString();
                // Example: item 0 is an unlocked, marked FOVb with Mono false; item 1 is a locked
                // FOVi; item 2 is an unlocked, unmarked DNG_Process6_Still. With MARK_SOURCE and
                // mono false, only item 0 qualifies and the count is 1.
                if ((fileType == "FOVb") ||
                    (fileType == "FOVi") ||
                    (fileType == "DNG_Process6_Still") ||
                    (fileType == "DNG_Process6_Frame"))
                {
                    Boolean lockflg = m_clv.Items[i].Lock;
                    if (lockflg == false)
                    {
                        if (m_clv.Items[i].Mono == mono)
                        {
                            switch (imageKind)
                            {
                                case EmSelectImage.ALL_SOURCE:
                                    count++;
                                    break;
                                case EmSelectImage.MARK_SOURCE:
                                    if (m_clv.Items[i].Mark == true)
                                    {
                                        count++;
                                    }
                                    break;
                                case EmSelectImage.SELECT_SOURCE:
                                    if (m_clv.Items[i].Selected == true)
                                    {
                                        count++;
                                    }
                                    break;
                                // Unlike makeFileList, an unlisted mode counts nothing here.
                                default:
                                    break;
                            }
                        }
                    }
                }
            }
            return count;
        }

        #region ウィンドウデザイン部

        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Hosts the color or the mono panel, one at a time, at index 0.
        /// </summary>
        private System.Windows.Forms.Panel panel;

        /// <summary>
        /// リソース解放
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// コントロール初期化
        /// </summary>
        private void InitializeComponent()
        {
            this.panel = new System.Windows.Forms.Panel();
            this.SuspendLayout();
            // 
            // panel
            // 
            this.panel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel.Location = new System.Drawing.Point(0, 0);
            this.panel.Name = "panel";
            this.panel.Size = new System.Drawing.Size(1192, 682);
            this.panel.TabIndex = 0;
            // 
            // BatchSettingDialog
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.AutoSize = true;
            this.BackColor = System.Drawing.Color.FromArgb(44, 44, 44);
            this.ClientSize = new System.Drawing.Size(1192, 682);
            this.Controls.Add(this.panel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "BatchSettingDialog";
            this.Text = "E_STR_BATCH_SAVE_SETTING";
            this.Load += new System.EventHandler(this.BatchSettingDialog_Load);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
