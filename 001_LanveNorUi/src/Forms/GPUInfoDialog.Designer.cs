using LanveNor.Common;

namespace LanveNor.Ui.Forms
{
    partial class GPUInfoDialog
    {
        /// <summary>
        /// 必要なデザイナー変数です。
        /// </summary>
        LanveNor.Ui.Control.CtmRadioButton[] rdbList;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 使用中のすべてのリソースをクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースを破棄する場合は true を指定し、その他の場合は false を指定します。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows フォーム デザイナーで生成されたコード

        /// <summary>
        /// デザイナー サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディターで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LanveNor.Ui.Forms.GPUInfoDialog));
            this.ctmGridViewGPUInfo = new LanveNor.Ui.Control.CtmGridView();
            this.ctmCmnButtonUseGPUOK = new LanveNor.Ui.Control.CtmCmnButton();
            this.ctmCmnButtonUseGPUCancel = new LanveNor.Ui.Control.CtmCmnButton();
            this.ctmGrpBoxUseGPU = new LanveNor.Ui.Control.CtmGroupBox();
            this.ctmRdbUseGPU1 = new LanveNor.Ui.Control.CtmRadioButton();
            this.ctmRdbUseGPU2 = new LanveNor.Ui.Control.CtmRadioButton();
            this.ctmRdbUseGPU3 = new LanveNor.Ui.Control.CtmRadioButton();
            this.ctmRdbUseGPU4 = new LanveNor.Ui.Control.CtmRadioButton();
            this.ctmRdbUseGPU5 = new LanveNor.Ui.Control.CtmRadioButton();
            this.SuspendLayout();
            // 
            // ctmGridViewGPUInfo
            // 
            this.ctmGridViewGPUInfo.Location = new System.Drawing.Point(40, 12);
            this.ctmGridViewGPUInfo.Name = "ctmGridViewGPUInfo";
            this.ctmGridViewGPUInfo.Size = new System.Drawing.Size(448, 150);
            this.ctmGridViewGPUInfo.TabIndex = 2;
            // 
            // ctmCmnButtonUseGPUOK
            // 
            this.ctmCmnButtonUseGPUOK.BackColor = System.Drawing.Color.Transparent;
            this.ctmCmnButtonUseGPUOK.bFocusedMouseOperation = false;
            this.ctmCmnButtonUseGPUOK.bSeton = false;
            this.ctmCmnButtonUseGPUOK.clickImage = ((System.Drawing.Image)(resources.GetObject("ctmCmnButtonUseGPUOK.clickImage")));
            this.ctmCmnButtonUseGPUOK.ePicerMode = LanveNor.Common.E_SELF_ADJ.E_SELF_ADJ_NONE;
            this.ctmCmnButtonUseGPUOK.FlatAppearance.BorderSize = 0;
            this.ctmCmnButtonUseGPUOK.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.ctmCmnButtonUseGPUOK.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.ctmCmnButtonUseGPUOK.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.ctmCmnButtonUseGPUOK.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.ctmCmnButtonUseGPUOK.ForeColor = System.Drawing.Color.White;
            this.ctmCmnButtonUseGPUOK.Location = new System.Drawing.Point(134, 181);
            this.ctmCmnButtonUseGPUOK.Name = "ctmCmnButtonUseGPUOK";
            this.ctmCmnButtonUseGPUOK.nonactive = ((System.Drawing.Image)(resources.GetObject("ctmCmnButtonUseGPUOK.nonactive")));
            this.ctmCmnButtonUseGPUOK.onrolloverImage = ((System.Drawing.Image)(resources.GetObject("ctmCmnButtonUseGPUOK.onrolloverImage")));
            this.ctmCmnButtonUseGPUOK.onStayImage = ((System.Drawing.Image)(resources.GetObject("ctmCmnButtonUseGPUOK.onStayImage")));
            this.ctmCmnButtonUseGPUOK.rolloverImage = ((System.Drawing.Image)(resources.GetObject("ctmCmnButtonUseGPUOK.rolloverImage")));
            this.ctmCmnButtonUseGPUOK.Size = new System.Drawing.Size(109, 22);
            this.ctmCmnButtonUseGPUOK.stayImage = ((System.Drawing.Image)(resources.GetObject("ctmCmnButtonUseGPUOK.stayImage")));
            this.ctmCmnButtonUseGPUOK.Tab = false;
            this.ctmCmnButtonUseGPUOK.TabIndex = 30;
            this.ctmCmnButtonUseGPUOK.TabStop = false;
            this.ctmCmnButtonUseGPUOK.Text = "E_STR_PREFERENCE_OK";
            this.ctmCmnButtonUseGPUOK.ticked = false;
            this.ctmCmnButtonUseGPUOK.ToneDown = false;
            this.ctmCmnButtonUseGPUOK.Universal = true;
            this.ctmCmnButtonUseGPUOK.UseVisualStyleBackColor = false;
            // 
            // ctmCmnButtonUseGPUCancel
            // 
            this.ctmCmnButtonUseGPUCancel.BackColor = System.Drawing.Color.Transparent;
            this.ctmCmnButtonUseGPUCancel.bFocusedMouseOperation = false;
            this.ctmCmnButtonUseGPUCancel.bSeton = false;
            this.ctmCmnButtonUseGPUCancel.clickImage = ((System.Drawing.Image)(resources.GetObject("ctmCmnButtonUseGPUCancel.clickImage")));
            this.ctmCmnButtonUseGPUCancel.ePicerMode = LanveNor.Common.E_SELF_ADJ.E_SELF_ADJ_NONE;
            this.ctmCmnButtonUseGPUCancel.FlatAppearance.BorderSize = 0;
            this.ctmCmnButtonUseGPUCancel.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.ctmCmnButtonUseGPUCancel.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.ctmCmnButtonUseGPUCancel.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.ctmCmnButtonUseGPUCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.ctmCmnButtonUseGPUCancel.ForeColor = System.Drawing.Color.White;
            this.ctmCmnButtonUseGPUCancel.Location = new System.Drawing.Point(260, 181);
            this.ctmCmnButtonUseGPUCancel.Name = "ctmCmnButtonUseGPUCancel";
            this.ctmCmnButtonUseGPUCancel.nonactive = ((System.Drawing.Image)(resources.GetObject("ctmCmnButtonUseGPUCancel.nonactive")));
            this.ctmCmnButtonUseGPUCancel.onrolloverImage = ((System.Drawing.Image)(resources.GetObject("ctmCmnButtonUseGPUCancel.onrolloverImage")));
            this.ctmCmnButtonUseGPUCancel.onStayImage = ((System.Drawing.Image)(resources.GetObject("ctmCmnButtonUseGPUCancel.onStayImage")));
            this.ctmCmnButtonUseGPUCancel.rolloverImage = ((System.Drawing.Image)(resources.GetObject("ctmCmnButtonUseGPUCancel.rolloverImage")));
            this.ctmCmnButtonUseGPUCancel.Size = new System.Drawing.Size(109, 22);
            this.ctmCmnButtonUseGPUCancel.stayImage = ((System.Drawing.Image)(resources.GetObject("ctmCmnButtonUseGPUCancel.stayImage")));
            this.ctmCmnButtonUseGPUCancel.Tab = false;
            this.ctmCmnButtonUseGPUCancel.TabIndex = 31;
            this.ctmCmnButtonUseGPUCancel.TabStop = false;
            this.ctmCmnButtonUseGPUCancel.Text = "E_STR_PREFERENCE_CANCEL";
            this.ctmCmnButtonUseGPUCancel.ticked = false;
            this.ctmCmnButtonUseGPUCancel.ToneDown = false;
            this.ctmCmnButtonUseGPUCancel.Universal = true;
            this.ctmCmnButtonUseGPUCancel.UseVisualStyleBackColor = false;
            // 
            // ctmGrpBoxUseGPU
            // 
            this.ctmGrpBoxUseGPU.BackColor = System.Drawing.Color.Transparent;
            this.ctmGrpBoxUseGPU.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.ctmGrpBoxUseGPU.Location = new System.Drawing.Point(12, 19);
            this.ctmGrpBoxUseGPU.Name = "ctmGrpBoxUseGPU";
            this.ctmGrpBoxUseGPU.Size = new System.Drawing.Size(25, 133);
            this.ctmGrpBoxUseGPU.TabIndex = 32;
            // 
            // ctmRdbUseGPU1
            // 
            this.ctmRdbUseGPU1.BackColor = System.Drawing.Color.Transparent;
            this.ctmRdbUseGPU1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ctmRdbUseGPU1.BackgroundImage")));
            this.ctmRdbUseGPU1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.ctmRdbUseGPU1.bBackGroundImage = true;
            this.ctmRdbUseGPU1.Checked = false;
            this.ctmRdbUseGPU1.Font = new System.Drawing.Font("Verdana", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ctmRdbUseGPU1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.ctmRdbUseGPU1.Location = new System.Drawing.Point(14, 50);
            this.ctmRdbUseGPU1.Name = "ctmRdbUseGPU1";
            this.ctmRdbUseGPU1.SelectImage = ((System.Drawing.Image)(resources.GetObject("ctmRdbUseGPU1.SelectImage")));
            this.ctmRdbUseGPU1.Shadow = true;
            this.ctmRdbUseGPU1.Size = new System.Drawing.Size(20, 19);
            this.ctmRdbUseGPU1.TabIndex = 38;
            this.ctmRdbUseGPU1.TabStop = false;
            this.ctmRdbUseGPU1.Tag = "";
            this.ctmRdbUseGPU1.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.ctmRdbUseGPU1.usItemNo = 0;
            this.ctmRdbUseGPU1.Visible = false;
            // 
            // ctmRdbUseGPU2
            // 
            this.ctmRdbUseGPU2.BackColor = System.Drawing.Color.Transparent;
            this.ctmRdbUseGPU2.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ctmRdbUseGPU2.BackgroundImage")));
            this.ctmRdbUseGPU2.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.ctmRdbUseGPU2.bBackGroundImage = true;
            this.ctmRdbUseGPU2.Checked = false;
            this.ctmRdbUseGPU2.Font = new System.Drawing.Font("Verdana", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ctmRdbUseGPU2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.ctmRdbUseGPU2.Location = new System.Drawing.Point(14, 68);
            this.ctmRdbUseGPU2.Name = "ctmRdbUseGPU2";
            this.ctmRdbUseGPU2.SelectImage = ((System.Drawing.Image)(resources.GetObject("ctmRdbUseGPU2.SelectImage")));
            this.ctmRdbUseGPU2.Shadow = true;
            this.ctmRdbUseGPU2.Size = new System.Drawing.Size(20, 19);
            this.ctmRdbUseGPU2.TabIndex = 39;
            this.ctmRdbUseGPU2.TabStop = false;
            this.ctmRdbUseGPU2.Tag = "";
            this.ctmRdbUseGPU2.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.ctmRdbUseGPU2.usItemNo = 0;
            this.ctmRdbUseGPU2.Visible = false;
            // 
            // ctmRdbUseGPU3
            // 
            this.ctmRdbUseGPU3.BackColor = System.Drawing.Color.Transparent;
            this.ctmRdbUseGPU3.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ctmRdbUseGPU3.BackgroundImage")));
            this.ctmRdbUseGPU3.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.ctmRdbUseGPU3.bBackGroundImage = true;
            this.ctmRdbUseGPU3.Checked = false;
            this.ctmRdbUseGPU3.Font = new System.Drawing.Font("Verdana", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ctmRdbUseGPU3.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.ctmRdbUseGPU3.Location = new System.Drawing.Point(14, 87);
            this.ctmRdbUseGPU3.Name = "ctmRdbUseGPU3";
            this.ctmRdbUseGPU3.SelectImage = ((System.Drawing.Image)(resources.GetObject("ctmRdbUseGPU3.SelectImage")));
            this.ctmRdbUseGPU3.Shadow = true;
            this.ctmRdbUseGPU3.Size = new System.Drawing.Size(20, 19);
            this.ctmRdbUseGPU3.TabIndex = 40;
            this.ctmRdbUseGPU3.TabStop = false;
            this.ctmRdbUseGPU3.Tag = "";
            this.ctmRdbUseGPU3.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.ctmRdbUseGPU3.usItemNo = 0;
            this.ctmRdbUseGPU3.Visible = false;
            // 
            // ctmRdbUseGPU4
            // 
            this.ctmRdbUseGPU4.BackColor = System.Drawing.Color.Transparent;
            this.ctmRdbUseGPU4.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ctmRdbUseGPU4.BackgroundImage")));
            this.ctmRdbUseGPU4.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.ctmRdbUseGPU4.bBackGroundImage = true;
            this.ctmRdbUseGPU4.Checked = false;
            this.ctmRdbUseGPU4.Font = new System.Drawing.Font("Verdana", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ctmRdbUseGPU4.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.ctmRdbUseGPU4.Location = new System.Drawing.Point(14, 106);
            this.ctmRdbUseGPU4.Name = "ctmRdbUseGPU4";
            this.ctmRdbUseGPU4.SelectImage = ((System.Drawing.Image)(resources.GetObject("ctmRdbUseGPU4.SelectImage")));
            this.ctmRdbUseGPU4.Shadow = true;
            this.ctmRdbUseGPU4.Size = new System.Drawing.Size(20, 19);
            this.ctmRdbUseGPU4.TabIndex = 41;
            this.ctmRdbUseGPU4.TabStop = false;
            this.ctmRdbUseGPU4.Tag = "";
            this.ctmRdbUseGPU4.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.ctmRdbUseGPU4.usItemNo = 0;
            this.ctmRdbUseGPU4.Visible = false;
            // 
            // ctmRdbUseGPU5
            // 
            this.ctmRdbUseGPU5.BackColor = System.Drawing.Color.Transparent;
            this.ctmRdbUseGPU5.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ctmRdbUseGPU5.BackgroundImage")));
            this.ctmRdbUseGPU5.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.ctmRdbUseGPU5.bBackGroundImage = true;
            this.ctmRdbUseGPU5.Checked = false;
            this.ctmRdbUseGPU5.Font = new System.Drawing.Font("Verdana", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ctmRdbUseGPU5.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.ctmRdbUseGPU5.Location = new System.Drawing.Point(14, 122);
            this.ctmRdbUseGPU5.Name = "ctmRdbUseGPU5";
            this.ctmRdbUseGPU5.SelectImage = ((System.Drawing.Image)(resources.GetObject("ctmRdbUseGPU5.SelectImage")));
            this.ctmRdbUseGPU5.Shadow = true;
            this.ctmRdbUseGPU5.Size = new System.Drawing.Size(20, 19);
            this.ctmRdbUseGPU5.TabIndex = 42;
            this.ctmRdbUseGPU5.TabStop = false;
            this.ctmRdbUseGPU5.Tag = "";
            this.ctmRdbUseGPU5.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.ctmRdbUseGPU5.usItemNo = 0;
            this.ctmRdbUseGPU5.Visible = false;
            // 
            // GPUInfoDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(500, 218);
            this.Controls.Add(this.ctmRdbUseGPU5);
            this.Controls.Add(this.ctmRdbUseGPU4);
            this.Controls.Add(this.ctmRdbUseGPU3);
            this.Controls.Add(this.ctmRdbUseGPU2);
            this.Controls.Add(this.ctmRdbUseGPU1);
            this.Controls.Add(this.ctmGrpBoxUseGPU);
            this.Controls.Add(this.ctmCmnButtonUseGPUCancel);
            this.Controls.Add(this.ctmCmnButtonUseGPUOK);
            this.Controls.Add(this.ctmGridViewGPUInfo);
            this.Name = "GPUInfoDialog";
            this.Text = "GPUInfoDialog";
            this.ResumeLayout(false);

        }

        #endregion

        private Ui.Control.CtmGridView ctmGridViewGPUInfo;
        protected Ui.Control.CtmCmnButton ctmCmnButtonUseGPUOK;
        protected Ui.Control.CtmCmnButton ctmCmnButtonUseGPUCancel;
        private Ui.Control.CtmGroupBox ctmGrpBoxUseGPU;
        private Ui.Control.CtmRadioButton ctmRdbUseGPU1;
        private Ui.Control.CtmRadioButton ctmRdbUseGPU2;
        private Ui.Control.CtmRadioButton ctmRdbUseGPU3;
        private Ui.Control.CtmRadioButton ctmRdbUseGPU4;
        private Ui.Control.CtmRadioButton ctmRdbUseGPU5;
    }
}
