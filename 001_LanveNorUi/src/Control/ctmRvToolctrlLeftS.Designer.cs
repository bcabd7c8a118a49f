namespace LanveNor.Ui.Control
{
    partial class ctmRvToolctrlLeftS
    {
        /// <summary>
        /// 必要なデザイナ変数です。
        /// </summary>
        private System.Windows.Forms.ToolTip ToolTip1;
        private const int btnMargin = 4;        // ★ボタン間の間隔
        #region 部品のデザイン変数

        /// <summary> 
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースを破棄する場合は true を指定し、その他の場合は false を指定します。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                if (this.ToolTip1 != null)
                {
                    this.ToolTip1.RemoveAll();
                }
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
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.ctmCmbAspectSetting1 = new LanveNor.Ui.Control.CtmCmbAspectSetting();
            this.ctmtxtstepFileNo = new LanveNor.Ui.Control.CtmTextStepper();
            this.btnImgSave = new LanveNor.Ui.Control.CtmButtonRepair();
            this.btnInfo = new LanveNor.Ui.Control.CtmButtonRepair();
            this.btnPrt = new LanveNor.Ui.Control.CtmButtonRepair();
            this.btnRotate_L = new LanveNor.Ui.Control.CtmButtonRepair();
            this.btnRotate_R = new LanveNor.Ui.Control.CtmButtonRepair();
            this.btnMark = new LanveNor.Ui.Control.CtmButtonRepair();
            this.btnLock = new LanveNor.Ui.Control.CtmButtonRepair();
            this.btnDelete = new LanveNor.Ui.Control.CtmButtonRepair();
            this.SuspendLayout();
            // 
            // ctmCmbAspectSetting1
            // 
            this.ctmCmbAspectSetting1.AllLineDisp = true;
            this.ctmCmbAspectSetting1.AutoSize = true;
            this.ctmCmbAspectSetting1.BackColor = System.Drawing.Color.Transparent;
            this.ctmCmbAspectSetting1.CbPaletteParam = null;
            this.ctmCmbAspectSetting1.CbPaletteParamBatch = null;
            this.ctmCmbAspectSetting1.DropDownLines = 1;
            this.ctmCmbAspectSetting1.eIconSize = LanveNor.Ui.Common.ECharIconSize.E_CHARICON_SIZE_NORMAL;
            this.ctmCmbAspectSetting1.Font = new System.Drawing.Font("Verdana", 6.75F);
            this.ctmCmbAspectSetting1.ForeColor = System.Drawing.Color.FromArgb(0, 0, 0);
            this.ctmCmbAspectSetting1.IconSizeFix = false;
            this.ctmCmbAspectSetting1.Id = 0;
            this.ctmCmbAspectSetting1.InputBaseSize = new System.Drawing.Size(0, 0);
            this.ctmCmbAspectSetting1.Location = new System.Drawing.Point(191, 39);
            this.ctmCmbAspectSetting1.Name = "ctmCmbAspectSetting1";
            this.ctmCmbAspectSetting1.SelectedIndex = -1;
            this.ctmCmbAspectSetting1.SelectedItem = null;
            this.ctmCmbAspectSetting1.SelectedText = "E_STR_ASPECT_3_2";
            this.ctmCmbAspectSetting1.Size = new System.Drawing.Size(156, 22);
            this.ctmCmbAspectSetting1.TabIndex = 8;
            this.ctmCmbAspectSetting1.TabStop = false;
            this.ctmCmbAspectSetting1.usCropBottom = 0;
            this.ctmCmbAspectSetting1.usCropLeft = 0;
            this.ctmCmbAspectSetting1.usCropRight = 0;
            this.ctmCmbAspectSetting1.usCropTop = 0;
            this.ctmCmbAspectSetting1.Visible = false;
            // 
            // ctmtxtstepFileNo
            // 
            this.ctmtxtstepFileNo.bClickLoop = false;
            this.ctmtxtstepFileNo.bStepPointMode = false;
            this.ctmtxtstepFileNo.ButtonSize = LanveNor.Common.EmButtonSize.X100;
            this.ctmtxtstepFileNo.ctmEnabled = true;
            this.ctmtxtstepFileNo.ctmViewStatus = true;
            this.ctmtxtstepFileNo.Enabled = false;
            this.ctmtxtstepFileNo.fMagnification = 0F;
            this.ctmtxtstepFileNo.ForeColorBase = System.Drawing.SystemColors.ControlText;
            this.ctmtxtstepFileNo.ForeColorDisabled = System.Drawing.Color.FromArgb(((int)(((byte)(71)))), ((int)(((byte)(71)))), ((int)(((byte)(71)))));
            this.ctmtxtstepFileNo.ForeColorEnabled = System.Drawing.Color.White;
            this.ctmtxtstepFileNo.IntValue = 50;
            this.ctmtxtstepFileNo.lblWidth = 91;
            this.ctmtxtstepFileNo.Location = new System.Drawing.Point(57, 39);
            this.ctmtxtstepFileNo.MaxValue = 100;
            this.ctmtxtstepFileNo.MinValue = 1;
            this.ctmtxtstepFileNo.Name = "ctmtxtstepFileNo";
            this.ctmtxtstepFileNo.Size = new System.Drawing.Size(131, 18);
            this.ctmtxtstepFileNo.TabIndex = 7;
            this.ctmtxtstepFileNo.TabStop = false;
            this.ctmtxtstepFileNo.TextName = new System.Drawing.Font("MS UI Gothic", 6.75F);
            this.ctmtxtstepFileNo.TextSize = 6.75F;
            this.ctmtxtstepFileNo.TickMarksCount = 1;
            // 
            // btnImgSave
            // 
            this.btnImgSave.AutoSize = true;
            this.btnImgSave.BackgroundImage = global::LanveNor.Properties.Resources.Image_rv_Sv_Stay1;
            this.btnImgSave.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.btnImgSave.bSwitch = false;
            this.btnImgSave.bSwitchStatus = false;
            this.btnImgSave.ImageClick = global::LanveNor.Properties.Resources.Image_rv_Sv_Click1;
            this.btnImgSave.ImageNonActive = global::LanveNor.Properties.Resources.Image_rv_Sv_nonActive1;
            this.btnImgSave.ImageRollover = global::LanveNor.Properties.Resources.Image_rv_Sv_Rollover1;
            this.btnImgSave.ImageRolloverOn = null;
            this.btnImgSave.ImageStay = global::LanveNor.Properties.Resources.Image_rv_Sv_Stay1;
            this.btnImgSave.ImageStayOn = null;
            this.btnImgSave.Location = new System.Drawing.Point(7, 5);
            this.btnImgSave.Name = "btnImgSave";
            this.btnImgSave.Size = new System.Drawing.Size(39, 38);
            this.btnImgSave.TabIndex = 9;
            this.btnImgSave.TabStop = false;
            this.btnImgSave.ToolTipText = null;
            // 
            // btnInfo
            // 
            this.btnInfo.AutoSize = true;
            this.btnInfo.BackgroundImage = global::LanveNor.Properties.Resources.Info_rv_Stay1;
            this.btnInfo.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.btnInfo.bSwitch = false;
            this.btnInfo.bSwitchStatus = false;
            this.btnInfo.ImageClick = global::LanveNor.Properties.Resources.Info_rv_Click1;
            this.btnInfo.ImageNonActive = global::LanveNor.Properties.Resources.Info_rv_NonActive1;
            this.btnInfo.ImageRollover = global::LanveNor.Properties.Resources.Info_rv_Rollover1;
            this.btnInfo.ImageRolloverOn = null;
            this.btnInfo.ImageStay = global::LanveNor.Properties.Resources.Info_rv_Stay1;
            this.btnInfo.ImageStayOn = null;
            this.btnInfo.Location = new System.Drawing.Point(53, 6);
            this.btnInfo.Name = "btnInfo";
            this.btnInfo.Size = new System.Drawing.Size(29, 30);
            this.btnInfo.TabIndex = 9;
            this.btnInfo.TabStop = false;
            this.btnInfo.ToolTipText = null;
            // 
            // btnPrt
            // 
            this.btnPrt.AutoSize = true;
            this.btnPrt.BackgroundImage = global::LanveNor.Properties.Resources.Prt_rv_Stay1;
            this.btnPrt.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.btnPrt.bSwitch = false;
            this.btnPrt.bSwitchStatus = false;
            this.btnPrt.ImageClick = global::LanveNor.Properties.Resources.Prt_rv_Click1;
            this.btnPrt.ImageNonActive = global::LanveNor.Properties.Resources.Prt_rv_nonActive1;
            this.btnPrt.ImageRollover = global::LanveNor.Properties.Resources.Prt_rv_Rollover1;
            this.btnPrt.ImageRolloverOn = null;
            this.btnPrt.ImageStay = global::LanveNor.Properties.Resources.Prt_rv_Stay1;
            this.btnPrt.ImageStayOn = null;
            this.btnPrt.Location = new System.Drawing.Point(84, 6);
            this.btnPrt.Name = "btnPrt";
            this.btnPrt.Size = new System.Drawing.Size(29, 30);
            this.btnPrt.TabIndex = 9;
            this.btnPrt.TabStop = false;
            this.btnPrt.ToolTipText = null;
            // 
            // btnRotate_L
            // 
            this.btnRotate_L.AutoSize = true;
            this.btnRotate_L.BackgroundImage = global::LanveNor.Properties.Resources.RotateL_rv_Stay;
            this.btnRotate_L.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.btnRotate_L.bSwitch = false;
            this.btnRotate_L.bSwitchStatus = false;
            this.btnRotate_L.ImageClick = global::LanveNor.Properties.Resources.RotateL_rv_Click;
            this.btnRotate_L.ImageNonActive = global::LanveNor.Properties.Resources.RotateL_rv_nonActive;
            this.btnRotate_L.ImageRollover = global::LanveNor.Properties.Resources.RotateL_rv_Rollover;
            this.btnRotate_L.ImageRolloverOn = null;
            this.btnRotate_L.ImageStay = global::LanveNor.Properties.Resources.RotateL_rv_Stay;
            this.btnRotate_L.ImageStayOn = null;
            this.btnRotate_L.Location = new System.Drawing.Point(115, 6);
            this.btnRotate_L.Name = "btnRotate_L";
            this.btnRotate_L.Size = new System.Drawing.Size(29, 30);
            this.btnRotate_L.TabIndex = 9;
            this.btnRotate_L.TabStop = false;
            this.btnRotate_L.ToolTipText = null;
            // 
            // btnRotate_R
            // 
            this.btnRotate_R.AutoSize = true;
            this.btnRotate_R.BackgroundImage = global::LanveNor.Properties.Resources.RotateR_rv_Stay;
            this.btnRotate_R.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.btnRotate_R.bSwitch = false;
            this.btnRotate_R.bSwitchStatus = false;
            this.btnRotate_R.ImageClick = global::LanveNor.Properties.Resources.RotateR_rv_Click;
            this.btnRotate_R.ImageNonActive = global::LanveNor.Properties.Resources.RotateR_rv_nonActive;
            this.btnRotate_R.ImageRollover = global::LanveNor.Properties.Resources.RotateR_rv_Rollover;
            this.btnRotate_R.ImageRolloverOn = null;
            this.btnRotate_R.ImageStay = global::LanveNor.Properties.Resources.RotateR_rv_Stay;
            this.btnRotate_R.ImageStayOn = null;
            this.btnRotate_R.Location = new System.Drawing.Point(146, 6);
            this.btnRotate_R.Name = "btnRotate_R";
            this.btnRotate_R.Size = new System.Drawing.Size(29, 30);
            this.btnRotate_R.TabIndex = 9;
            this.btnRotate_R.TabStop = false;
            this.btnRotate_R.ToolTipText = null;
            // 
            // btnMark
            // 
            this.btnMark.AutoSize = true;
            this.btnMark.BackgroundImage = global::LanveNor.Properties.Resources.Mark_rv_Stay;
            this.btnMark.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.btnMark.bSwitch = false;
            this.btnMark.bSwitchStatus = false;
            this.btnMark.ImageClick = global::LanveNor.Properties.Resources.Mark_rv_Click1;
            this.btnMark.ImageNonActive = global::LanveNor.Properties.Resources.Mark_rv_nonActive;
            this.btnMark.ImageRollover = global::LanveNor.Properties.Resources.Mark_rv_Rollover;
            this.btnMark.ImageRolloverOn = null;
            this.btnMark.ImageStay = global::LanveNor.Properties.Resources.Mark_rv_Stay;
            this.btnMark.ImageStayOn = null;
            this.btnMark.Location = new System.Drawing.Point(177, 6);
            this.btnMark.Name = "btnMark";
            this.btnMark.Size = new System.Drawing.Size(29, 30);
            this.btnMark.TabIndex = 9;
            this.btnMark.TabStop = false;
            this.btnMark.ToolTipText = null;
            // 
            // btnLock
            // 
            this.btnLock.AutoSize = true;
            this.btnLock.BackgroundImage = global::LanveNor.Properties.Resources.Lock_rv_Stay1;
            this.btnLock.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.btnLock.bSwitch = false;
            this.btnLock.bSwitchStatus = false;
            this.btnLock.ImageClick = global::LanveNor.Properties.Resources.Lock_rv_Click1;
            this.btnLock.ImageNonActive = global::LanveNor.Properties.Resources.Lock_rv_NonActive1;
            this.btnLock.ImageRollover = global::LanveNor.Properties.Resources.Lock_rv_Rollover1;
            this.btnLock.ImageRolloverOn = null;
            this.btnLock.ImageStay = global::LanveNor.Properties.Resources.Lock_rv_Stay1;
            this.btnLock.ImageStayOn = null;
            this.btnLock.Location = new System.Drawing.Point(208, 6);
            this.btnLock.Name = "btnLock";
            this.btnLock.Size = new System.Drawing.Size(29, 30);
            this.btnLock.TabIndex = 9;
            this.btnLock.TabStop = false;
            this.btnLock.ToolTipText = null;
            // 
            // btnDelete
            // 
            this.btnDelete.AutoSize = true;
            this.btnDelete.BackgroundImage = global::LanveNor.Properties.Resources.Delete_rv_Stay1;
            this.btnDelete.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.btnDelete.bSwitch = false;
            this.btnDelete.bSwitchStatus = false;
            this.btnDelete.ImageClick = global::LanveNor.Properties.Resources.Delete_rv_Click1;
            this.btnDelete.ImageNonActive = global::LanveNor.Properties.Resources.Delete_rv_nonActive1;
            this.btnDelete.ImageRollover = global::LanveNor.Properties.Resources.Delete_rv_Rollover1;
            this.btnDelete.ImageRolloverOn = null;
            this.btnDelete.ImageStay = global::LanveNor.Properties.Resources.Delete_rv_Stay1;
            this.btnDelete.ImageStayOn = null;
            this.btnDelete.Location = new System.Drawing.Point(239, 6);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new System.Drawing.Size(29, 30);
            this.btnDelete.TabIndex = 9;
            this.btnDelete.TabStop = false;
            this.btnDelete.ToolTipText = null;
            // 
            // ctmRvToolctrlLeftS
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.AutoSize = true;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.btnDelete);
            this.Controls.Add(this.btnLock);
            this.Controls.Add(this.btnMark);
            this.Controls.Add(this.btnRotate_R);
            this.Controls.Add(this.btnRotate_L);
            this.Controls.Add(this.btnPrt);
            this.Controls.Add(this.btnInfo);
            this.Controls.Add(this.btnImgSave);
            this.Controls.Add(this.ctmCmbAspectSetting1);
            this.Controls.Add(this.ctmtxtstepFileNo);
            this.DoubleBuffered = true;
            this.MaximumSize = new System.Drawing.Size(351, 60);
            this.MinimumSize = new System.Drawing.Size(351, 60);
            this.Name = "ctmRvToolctrlLeftS";
            this.Size = new System.Drawing.Size(351, 60);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ToolTip toolTip;
        public CtmTextStepper ctmtxtstepFileNo;
        public CtmCmbAspectSetting ctmCmbAspectSetting1;
        public CtmButtonRepair btnImgSave;
        public CtmButtonRepair btnInfo;
        public CtmButtonRepair btnPrt;
        public CtmButtonRepair btnRotate_L;
        public CtmButtonRepair btnRotate_R;
        public CtmButtonRepair btnMark;
        public CtmButtonRepair btnLock;
        public CtmButtonRepair btnDelete;
        #endregion
    }
}
