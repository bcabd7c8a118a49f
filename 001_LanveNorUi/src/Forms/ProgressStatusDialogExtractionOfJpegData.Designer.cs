using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using LanveNor.Ui.Control;
using LanveNor.Manager.ImageProcessingManager;

namespace LanveNor.Ui.Forms
{
    partial class ProgressStatusDialogExtractionOfJpegData
    {
        /// <summary> 
        /// 必要なデザイナ変数です。
        /// </summary>
        private IContainer components;

        /// <summary> 
        /// 使用中のリソースをすべてクリーンアップします。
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

        #region Windows フォーム デザイナで生成されたコード

        /// <summary> 
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を 
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ProgressStatusDialogExtractionOfJpegData));
            this.Timer = new System.Windows.Forms.Timer(this.components);
            this.btnCancel = new CtmCmnButton();
            this.SuspendLayout();
            // 
            // pgbProgressBar
            // 
            this.pgbProgressBar.Location = new System.Drawing.Point(74, 21);
            this.pgbProgressBar.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.pgbProgressBar.Size = new System.Drawing.Size(156, 12);
            // 
            // Timer
            // 
            this.Timer.Interval = 1000;
            this.Timer.Tick += new System.EventHandler(this.Timer_Tick);
            // 
            // btnCancel
            // 
            this.btnCancel.BackColor = System.Drawing.Color.Transparent;
            this.btnCancel.bSeton = false;
            this.btnCancel.clickImage = ((System.Drawing.Image)(resources.GetObject("btnCancel.clickImage")));
            this.btnCancel.ePicerMode = unchecked((LanveNor.Common.E_SELF_ADJ)(-1));
            this.btnCancel.FlatAppearance.BorderSize = 0;
            this.btnCancel.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.btnCancel.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnCancel.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCancel.ForeColor = System.Drawing.Color.White;
            this.btnCancel.Location = new System.Drawing.Point(101, 48);
            this.btnCancel.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.nonactive = ((System.Drawing.Image)(resources.GetObject("btnCancel.nonactive")));
            this.btnCancel.onrolloverImage = ((System.Drawing.Image)(resources.GetObject("btnCancel.onrolloverImage")));
            this.btnCancel.onStayImage = ((System.Drawing.Image)(resources.GetObject("btnCancel.onStayImage")));
            this.btnCancel.rolloverImage = ((System.Drawing.Image)(resources.GetObject("btnCancel.rolloverImage")));
            this.btnCancel.Size = new System.Drawing.Size(100, 24);
            this.btnCancel.stayImage = ((System.Drawing.Image)(resources.GetObject("btnCancel.stayImage")));
            this.btnCancel.Tab = false;
            this.btnCancel.TabIndex = 0;
            this.btnCancel.TabStop = false;
            this.btnCancel.Text = "E_STR_PROGDLG_CANCEL";
            this.btnCancel.ticked = false;
            this.btnCancel.ToneDown = false;
            this.btnCancel.Universal = true;
            this.btnCancel.UseVisualStyleBackColor = false;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            this.btnCancel.Paint += new PaintEventHandler(this.ProgressStatusDialogExtractionOfJpegDatae_Paint);
            // 
            // ProgressStatusDialogExtractionOfJpegData
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(302, 80);
            this.Controls.Add(this.btnCancel);
            this.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.Name = "ProgressStatusDialogExtractionOfJpegData";
            this.Load += new System.EventHandler(this.ProgressStatusDialogExtractionOfJpegData_Load);
            this.Controls.SetChildIndex(this.pgbProgressBar, 0);
            this.Controls.SetChildIndex(this.btnCancel, 0);
            this.ResumeLayout(false);

        }

        #endregion

        private CtmCmnButton btnCancel;

        private System.Windows.Forms.Timer Timer;
    }
}
