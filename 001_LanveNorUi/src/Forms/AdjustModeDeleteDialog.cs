/*
 * Shows a read-only list of names and lets the user pick one to delete, returning it through
 * deleteName with DialogResult OK. The Load handler copies the constructor's list into the grid.
 * Delete stays disabled until a data row is clicked. The Delete button and the Enter key share one
 * handler, which checks the button's enabled state before reading the selected row.
 */
using LanveNor.Common;
using LanveNor.Ui.Forms;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using LanveNor.Ui.Control;

namespace LanveNor.Ui.Forms
{
    public class AdjustModeDeleteDialog : CtmDialog
    {
        private string m_deeteName;
        private List<string> nameList;
        private System.ComponentModel.IContainer components;
        private CtmCmnButton ctmCmnButtonCancel;
        private CtmCmnButton ctmCmnButtonDelete;
        private CtmShadowLabel ctmShadowLabel1;
        private DataGridView grdSetting;
        private DataGridViewTextBoxColumn name;

        /// <summary>
        /// Null until a Delete click succeeds, so it stays null when the dialog is cancelled
        /// through the Cancel button's DialogResult.Cancel.
        /// </summary>
        public string deleteName {
            get { return this.m_deeteName; }

        }

        /// <summary>
        /// The list is only stored here and read in the Load handler, so it must be assigned before
        /// the dialog is shown.
        /// </summary>
        public AdjustModeDeleteDialog(List<string> nameListColorBW)
        {
            this.InitializeComponent();
            initialzeMinMaxControl();
            // Enter reuses the Delete click handler, so that handler's Enabled check is what keeps
            // Enter from closing the dialog before a row is picked.
            EnterKeyDown += new EnterKeyEventHandler(this.ctmCmnButtonDelete_Click);
            nameList = nameListColorBW;
        }

        private void AdjustModeDeleteDialog_Load(object sender, EventArgs e)
        {
            ctmCmnButtonDelete.Enabled = false;
            grdSetting.Rows.Clear();
            for( int i=0;i<nameList.Count;i++)
            {
                grdSetting.Rows.Add(new object[]{nameList[i]})	;			
            }
            grdSetting.ClearSelection();	
        }

        private void ctmCmnButtonDelete_Click(object sender, EventArgs  e)
        {
            //Current Button false so return
            if (ctmCmnButtonDelete.Enabled == false)
            {
                return;
            }
            // MultiSelect is false, so there is at most one selected row; the break keeps the
            // first one's text.
            foreach (DataGridViewRow row in grdSetting.SelectedRows )
            {
                m_deeteName = row.Cells[0].Value.ToString();
                break;
            }
            this.DialogResult = DialogResult.OK;
            Close();

        }

        private void grdSetting_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            // A RowIndex of -1 means the header area was clicked rather than a name, so Delete
            // stays disabled.
            if (e.RowIndex < 0)
            {
                return;
            }
            ctmCmnButtonDelete.Enabled = true;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LanveNor.Ui.Forms.AdjustModeDeleteDialog));
            this.grdSetting = new System.Windows.Forms.DataGridView();
            this.name = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ctmCmnButtonCancel = new LanveNor.Ui.Control.CtmCmnButton();
            this.ctmCmnButtonDelete = new LanveNor.Ui.Control.CtmCmnButton();
            this.ctmShadowLabel1 = new LanveNor.Ui.Control.CtmShadowLabel();
            ((System.ComponentModel.ISupportInitialize)(this.grdSetting)).BeginInit();
            this.SuspendLayout();
            // 
            // grdSetting
            // 
            this.grdSetting.AllowUserToAddRows = false;
            this.grdSetting.AllowUserToDeleteRows = false;
            this.grdSetting.AllowUserToResizeColumns = false;
            this.grdSetting.AllowUserToResizeRows = false;
            this.grdSetting.BackgroundColor = System.Drawing.SystemColors.Window;
            this.grdSetting.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.grdSetting.ColumnHeadersVisible = false;
            this.grdSetting.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.name});
            this.grdSetting.GridColor = System.Drawing.Color.Gray;
            this.grdSetting.Location = new System.Drawing.Point(12, 36);
            this.grdSetting.MultiSelect = false;
            this.grdSetting.Name = "grdSetting";
            this.grdSetting.ReadOnly = true;
            this.grdSetting.RowHeadersVisible = false;
            this.grdSetting.RowTemplate.Height = 21;
            this.grdSetting.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.grdSetting.Size = new System.Drawing.Size(292, 190);
            this.grdSetting.TabIndex = 0;
            this.grdSetting.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.grdSetting_CellClick);
            // 
            // name
            // 
            this.name.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.Gray;
            dataGridViewCellStyle1.ForeColor = System.Drawing.Color.White;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.Color.LightGray;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.Color.Black;
            this.name.DefaultCellStyle = dataGridViewCellStyle1;
            this.name.HeaderText = "name";
            this.name.Name = "name";
            this.name.ReadOnly = true;
            // 
            // ctmCmnButtonCancel
            // 
            this.ctmCmnButtonCancel.BackColor = System.Drawing.Color.Transparent;
            this.ctmCmnButtonCancel.bSeton = false;
            this.ctmCmnButtonCancel.clickImage = ((System.Drawing.Image)(resources.GetObject("ctmCmnButtonCancel.clickImage")));
            this.ctmCmnButtonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.ctmCmnButtonCancel.ePicerMode = LanveNor.Common.E_SELF_ADJ.E_SELF_ADJ_NONE;
            this.ctmCmnButtonCancel.FlatAppearance.BorderSize = 0;
            this.ctmCmnButtonCancel.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.ctmCmnButtonCancel.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.ctmCmnButtonCancel.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.ctmCmnButtonCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.ctmCmnButtonCancel.Location = new System.Drawing.Point(166, 245);
            this.ctmCmnButtonCancel.Name = "ctmCmnButtonCancel";
            this.ctmCmnButtonCancel.nonactive = ((System.Drawing.Image)(resources.GetObject("ctmCmnButtonCancel.nonactive")));
            this.ctmCmnButtonCancel.onrolloverImage = ((System.Drawing.Image)(resources.GetObject("ctmCmnButtonCancel.onrolloverImage")));
            this.ctmCmnButtonCancel.onStayImage = ((System.Drawing.Image)(resources.GetObject("ctmCmnButtonCancel.onStayImage")));
            this.ctmCmnButtonCancel.rolloverImage = ((System.Drawing.Image)(resources.GetObject("ctmCmnButtonCancel.rolloverImage")));
            this.ctmCmnButtonCancel.Size = new System.Drawing.Size(75, 23);
            this.ctmCmnButtonCancel.stayImage = ((System.Drawing.Image)(resources.GetObject("ctmCmnButtonCancel.stayImage")));
            this.ctmCmnButtonCancel.Tab = false;
            this.ctmCmnButtonCancel.TabIndex = 2;
            this.ctmCmnButtonCancel.Text = "E_STR_ADJ_SETDLG_CANCEL";
            this.ctmCmnButtonCancel.ticked = false;
            this.ctmCmnButtonCancel.ToneDown = false;
            this.ctmCmnButtonCancel.Universal = true;
            this.ctmCmnButtonCancel.UseVisualStyleBackColor = false;
            // 
            // ctmCmnButtonDelete
            // 
            this.ctmCmnButtonDelete.BackColor = System.Drawing.Color.Transparent;
            this.ctmCmnButtonDelete.bSeton = false;
            this.ctmCmnButtonDelete.clickImage = ((System.Drawing.Image)(resources.GetObject("ctmCmnButtonDelete.clickImage")));
            this.ctmCmnButtonDelete.ePicerMode = LanveNor.Common.E_SELF_ADJ.E_SELF_ADJ_NONE;
            this.ctmCmnButtonDelete.FlatAppearance.BorderSize = 0;
            this.ctmCmnButtonDelete.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.ctmCmnButtonDelete.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.ctmCmnButtonDelete.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.ctmCmnButtonDelete.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.ctmCmnButtonDelete.Location = new System.Drawing.Point(76, 245);
            this.ctmCmnButtonDelete.Name = "ctmCmnButtonDelete";
            this.ctmCmnButtonDelete.nonactive = ((System.Drawing.Image)(resources.GetObject("ctmCmnButtonDelete.nonactive")));
            this.ctmCmnButtonDelete.onrolloverImage = ((System.Drawing.Image)(resources.GetObject("ctmCmnButtonDelete.onrolloverImage")));
            this.ctmCmnButtonDelete.onStayImage = ((System.Drawing.Image)(resources.GetObject("ctmCmnButtonDelete.onStayImage")));
            this.ctmCmnButtonDelete.rolloverImage = ((System.Drawing.Image)(resources.GetObject("ctmCmnButtonDelete.rolloverImage")));
            this.ctmCmnButtonDelete.Size = new System.Drawing.Size(75, 23);
            this.ctmCmnButtonDelete.stayImage = ((System.Drawing.Image)(resources.GetObject("ctmCmnButtonDelete.stayImage")));
            this.ctmCmnButtonDelete.Tab = false;
            this.ctmCmnButtonDelete.TabIndex = 1;
            this.ctmCmnButtonDelete.Text = "E_STR_ADJ_SETDLG_DEL";
            this.ctmCmnButtonDelete.ticked = false;
            this.ctmCmnButtonDelete.ToneDown = false;
            this.ctmCmnButtonDelete.Universal = true;
            this.ctmCmnButtonDelete.UseVisualStyleBackColor = false;
            this.ctmCmnButtonDelete.Click += new System.EventHandler(this.ctmCmnButtonDelete_Click);
            // 
            // ctmShadowLabel1
            // 
            this.ctmShadowLabel1.BackColor = System.Drawing.Color.Transparent;
            this.ctmShadowLabel1.fAlignment = 0F;
            this.ctmShadowLabel1.Location = new System.Drawing.Point(12, 12);
            this.ctmShadowLabel1.Name = "ctmShadowLabel1";
            this.ctmShadowLabel1.Shadow = true;
            this.ctmShadowLabel1.Size = new System.Drawing.Size(150, 18);
            this.ctmShadowLabel1.TabIndex = 3;
            this.ctmShadowLabel1.TabStop = false;
            this.ctmShadowLabel1.Text = "E_STR_ADJ_SETDLG_SAVED";
            this.ctmShadowLabel1.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.ctmShadowLabel1.TextColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.ctmShadowLabel1.TextFont = new System.Drawing.Font("Verdana", 7F);
            // 
            // AdjustModeDeleteDialog
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(316, 280);
            this.Controls.Add(this.grdSetting);
            this.Controls.Add(this.ctmCmnButtonCancel);
            this.Controls.Add(this.ctmCmnButtonDelete);
            this.Controls.Add(this.ctmShadowLabel1);
            this.Name = "AdjustModeDeleteDialog";
            this.Text = "E_STR_ADJ_SETDLG_DEL_TITLE";
            this.Load += new System.EventHandler(this.AdjustModeDeleteDialog_Load);
            ((System.ComponentModel.ISupportInitialize)(this.grdSetting)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
