namespace LanveNor.Ui.Control
{
    partial class ctmRvToolctrlRightS
    {
        private System.Windows.Forms.ToolTip ToolTip1;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ToolTip ctmRvToolctr3;

        public CtmButtonRepair btnFitin;
        public CtmButtonRepair btnLoupe;
        public CtmButtonRepair btnFullres;
        public CtmButtonRepair btnSame;
        public CtmComboBox ctmCmbZoom;
        public CtmComboBox ctmCmbLoupe;
    }

    partial class ctmRvToolctrlRightS
    {
        /// <summary> 
        /// 使用中のリソースをすべてクリーンアップします。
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

        #region コンポーネント デザイナで生成されたコード

        /// <summary>
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.ctmRvToolctr3 = new System.Windows.Forms.ToolTip(this.components);
            this.btnFullres = new LanveNor.Ui.Control.CtmButtonRepair();
            this.btnLoupe = new LanveNor.Ui.Control.CtmButtonRepair();
            this.btnFitin = new LanveNor.Ui.Control.CtmButtonRepair();
            this.btnSame = new LanveNor.Ui.Control.CtmButtonRepair();
            this.ctmCmbZoom = new LanveNor.Ui.Control.CtmComboBox();
            this.ctmCmbLoupe = new LanveNor.Ui.Control.CtmComboBox();
            this.SuspendLayout();
            // 
            // btnFullres
            // 
            this.btnFullres.AutoSize = true;
            this.btnFullres.BackgroundImage = global::LanveNor.Properties.Resources.FullRes_Stay1;
            this.btnFullres.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.btnFullres.bSwitch = false;
            this.btnFullres.bSwitchStatus = false;
            this.btnFullres.ImageClick = global::LanveNor.Properties.Resources.FullRes_Click1;
            this.btnFullres.ImageNonActive = global::LanveNor.Properties.Resources.FullRes_nonActive1;
            this.btnFullres.ImageRollover = global::LanveNor.Properties.Resources.FullRes_Rollover1;
            this.btnFullres.ImageRolloverOn = null;
            this.btnFullres.ImageStay = global::LanveNor.Properties.Resources.FullRes_Stay1;
            this.btnFullres.ImageStayOn = null;
            this.btnFullres.Location = new System.Drawing.Point(4, 6);
            this.btnFullres.Name = "btnFullres";
            this.btnFullres.Size = new System.Drawing.Size(29, 30);
            this.btnFullres.TabIndex = 7;
            this.btnFullres.ToolTipText = null;
            // 
            // btnFitin
            // 
            this.btnFitin.AutoSize = true;
            this.btnFitin.BackgroundImage = global::LanveNor.Properties.Resources.Fitin_Stay1;
            this.btnFitin.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.btnFitin.bSwitch = false;
            this.btnFitin.bSwitchStatus = false;
            this.btnFitin.ImageClick = global::LanveNor.Properties.Resources.Fitin_Click1;
            this.btnFitin.ImageNonActive = global::LanveNor.Properties.Resources.Fitin_nonActive1;
            this.btnFitin.ImageRollover = global::LanveNor.Properties.Resources.Fitin_Rollover1;
            this.btnFitin.ImageRolloverOn = null;
            this.btnFitin.ImageStay = global::LanveNor.Properties.Resources.Fitin_Stay1;
            this.btnFitin.ImageStayOn = null;
            this.btnFitin.Location = new System.Drawing.Point(37, 7);
            this.btnFitin.Name = "btnFitin";
            this.btnFitin.Size = new System.Drawing.Size(26, 26);
            this.btnFitin.TabIndex = 5;
            this.btnFitin.ToolTipText = null;
            // 
            // btnSame
            // 
            this.btnSame.AutoSize = true;
            this.btnSame.BackgroundImage = global::LanveNor.Properties.Resources._1_1_stay;
            this.btnSame.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.btnSame.bSwitch = false;
            this.btnSame.bSwitchStatus = false;
            this.btnSame.ImageClick = global::LanveNor.Properties.Resources._1_1_click;
            this.btnSame.ImageNonActive = global::LanveNor.Properties.Resources._1_1_nonactive;
            this.btnSame.ImageRollover = global::LanveNor.Properties.Resources._1_1_rollover;
            this.btnSame.ImageRolloverOn = null;
            this.btnSame.ImageStay = global::LanveNor.Properties.Resources._1_1_stay;
            this.btnSame.ImageStayOn = null;
            this.btnSame.Location = new System.Drawing.Point(67, 7);
            this.btnSame.Name = "btnFitin";
            this.btnSame.Size = new System.Drawing.Size(26, 26);
            this.btnSame.TabIndex = 5;
            this.btnSame.ToolTipText = null;
            // 
            // btnLoupe
            // 
            this.btnLoupe.AutoSize = true;
            this.btnLoupe.BackgroundImage = global::LanveNor.Properties.Resources.Loupe_Stay1;
            this.btnLoupe.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.btnLoupe.bSwitch = true;
            this.btnLoupe.bSwitchStatus = false;
            this.btnLoupe.ImageClick = global::LanveNor.Properties.Resources.Loupe_Click1;
            this.btnLoupe.ImageNonActive = global::LanveNor.Properties.Resources.Loupe_nonActive1;
            this.btnLoupe.ImageRollover = global::LanveNor.Properties.Resources.Loupe_Rollover1;
            this.btnLoupe.ImageRolloverOn = global::LanveNor.Properties.Resources.Loupe_Click1;
            this.btnLoupe.ImageStay = global::LanveNor.Properties.Resources.Loupe_Stay1;
            this.btnLoupe.ImageStayOn = global::LanveNor.Properties.Resources.Loupe_On1;
            this.btnLoupe.Location = new System.Drawing.Point(67, 34);
            this.btnLoupe.Name = "btnLoupe";
            this.btnLoupe.Size = new System.Drawing.Size(26, 26);
            this.btnLoupe.TabIndex = 6;
            this.btnLoupe.ToolTipText = null;
            // 
            // ctmCmbZoom
            // 
            this.ctmCmbZoom.AllLineDisp = true;
            this.ctmCmbZoom.BackColor = System.Drawing.Color.Transparent;
            this.ctmCmbZoom.CbPaletteParam = null;
            this.ctmCmbZoom.CbPaletteParamBatch = null;
            this.ctmCmbZoom.DropDownLines = 1;
            this.ctmCmbZoom.DropListDirection = LanveNor.Ui.Control.CtmComboBox.E_Direction.Bottom;
            this.ctmCmbZoom.eIconSize = LanveNor.Ui.Common.ECharIconSize.E_CHARICON_SIZE_NORMAL;
            this.ctmCmbZoom.Font = new System.Drawing.Font("Verdana", 6.75F);
            this.ctmCmbZoom.IconSizeFix = true;
            this.ctmCmbZoom.Location = new System.Drawing.Point(98, 12);
            this.ctmCmbZoom.Name = "ctmCmbZoom";
            this.ctmCmbZoom.SelectedIndex = 0;
            this.ctmCmbZoom.SelectedItem = null;
            this.ctmCmbZoom.Size = new System.Drawing.Size(82, 18);
            this.ctmCmbZoom.TabIndex = 1;
            // 
            // ctmCmbLoupe
            // 
            this.ctmCmbLoupe.AllLineDisp = true;
            this.ctmCmbLoupe.BackColor = System.Drawing.Color.Transparent;
            this.ctmCmbLoupe.CbPaletteParam = null;
            this.ctmCmbLoupe.CbPaletteParamBatch = null;
            this.ctmCmbLoupe.DropDownLines = 1;
            this.ctmCmbLoupe.DropListDirection = LanveNor.Ui.Control.CtmComboBox.E_Direction.Bottom;
            this.ctmCmbLoupe.eIconSize = LanveNor.Ui.Common.ECharIconSize.E_CHARICON_SIZE_NORMAL;
            this.ctmCmbLoupe.Font = new System.Drawing.Font("Verdana", 6.75F);
            this.ctmCmbLoupe.IconSizeFix = true;
            this.ctmCmbLoupe.Location = new System.Drawing.Point(98, 39);
            this.ctmCmbLoupe.Name = "ctmCmbLoupe";
            this.ctmCmbLoupe.SelectedIndex = 0;
            this.ctmCmbLoupe.SelectedItem = null;
            this.ctmCmbLoupe.Size = new System.Drawing.Size(82, 18);
            this.ctmCmbLoupe.TabIndex = 1;
            // 
            // ctmRvToolctrlRightS
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.AutoScroll = true;
            this.AutoSize = true;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.btnFullres);
            this.Controls.Add(this.btnLoupe);
            this.Controls.Add(this.btnFitin);
            this.Controls.Add(this.btnSame);
            this.Controls.Add(this.ctmCmbLoupe);
            this.Controls.Add(this.ctmCmbZoom);
            this.DoubleBuffered = true;
            this.MaximumSize = new System.Drawing.Size(190, 60);
            this.MinimumSize = new System.Drawing.Size(190, 60);
            this.Name = "ctmRvToolctrlRightS";
            this.Size = new System.Drawing.Size(190, 60);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
