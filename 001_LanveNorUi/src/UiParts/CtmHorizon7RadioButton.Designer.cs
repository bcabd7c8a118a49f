namespace LanveNor.Ui.UiParts
{
    partial class CtmHorizon7RadioButton
    {
        /// <summary>
        /// 必要なデザイナー変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        //*** ここより上にメンバ変数を定義（メンバIDE作成領域） ***//

        /// <summary>
        /// 使用されているリソースに後処理を実行します。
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

        #region コンポーネント デザイナで生成されたコード

        /// <summary>
        /// デザイナ サポートに必要なメソッドです。
        /// このメソッドの内容を変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CtmHorizon7RadioButton));
            this.pictMoreStr = new System.Windows.Forms.PictureBox();
            this.pictLessStr = new System.Windows.Forms.PictureBox();
            this.ctmGroupBox = new LanveNor.Ui.Control.CtmGroupBox();
            this.rdbtn7 = new LanveNor.Ui.Control.CtmRadioButton();
            this.rdbtn6 = new LanveNor.Ui.Control.CtmRadioButton();
            this.rdbtn5 = new LanveNor.Ui.Control.CtmRadioButton();
            this.rdbtn4 = new LanveNor.Ui.Control.CtmRadioButton();
            this.rdbtn3 = new LanveNor.Ui.Control.CtmRadioButton();
            this.rdbtn2 = new LanveNor.Ui.Control.CtmRadioButton();
            this.rdbtn1 = new LanveNor.Ui.Control.CtmRadioButton();
            this.lblTitle = new LanveNor.Ui.Control.CtmShadowLabel();
            ((System.ComponentModel.ISupportInitialize)(this.pictMoreStr)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictLessStr)).BeginInit();
            this.ctmGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // pictMoreStr
            // 
            this.pictMoreStr.Image = global::LanveNor.Properties.Resources.More_Str;
            this.pictMoreStr.Location = new System.Drawing.Point(193, 20);
            this.pictMoreStr.Name = "pictMoreStr";
            this.pictMoreStr.Size = new System.Drawing.Size(26, 10);
            this.pictMoreStr.TabIndex = 2;
            this.pictMoreStr.TabStop = false;
            // 
            // pictLessStr
            // 
            this.pictLessStr.Image = global::LanveNor.Properties.Resources.Less_Str;
            this.pictLessStr.Location = new System.Drawing.Point(5, 20);
            this.pictLessStr.Name = "pictLessStr";
            this.pictLessStr.Size = new System.Drawing.Size(22, 10);
            this.pictLessStr.TabIndex = 2;
            this.pictLessStr.TabStop = false;
            // 
            // ctmGroupBox
            // 
            this.ctmGroupBox.BackColor = System.Drawing.Color.Transparent;
            this.ctmGroupBox.BackgroundImage = global::LanveNor.Properties.Resources.RES_Selecter_NonActive;
            this.ctmGroupBox.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.ctmGroupBox.Controls.Add(this.rdbtn7);
            this.ctmGroupBox.Controls.Add(this.rdbtn6);
            this.ctmGroupBox.Controls.Add(this.rdbtn5);
            this.ctmGroupBox.Controls.Add(this.rdbtn4);
            this.ctmGroupBox.Controls.Add(this.rdbtn3);
            this.ctmGroupBox.Controls.Add(this.rdbtn2);
            this.ctmGroupBox.Controls.Add(this.rdbtn1);
            this.ctmGroupBox.Location = new System.Drawing.Point(28, 17);
            this.ctmGroupBox.Name = "ctmGroupBox";
            this.ctmGroupBox.Size = new System.Drawing.Size(167, 24);
            this.ctmGroupBox.TabIndex = 0;
            // 
            // rdbtn7
            // 
            this.rdbtn7.BackColor = System.Drawing.Color.Transparent;
            this.rdbtn7.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.rdbtn7.bBackGroundImage = false;
            this.rdbtn7.Checked = false;
            this.rdbtn7.Font = new System.Drawing.Font("Verdana", 7F);
            this.rdbtn7.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.rdbtn7.Location = new System.Drawing.Point(146, 1);
            this.rdbtn7.Name = "rdbtn7";
            this.rdbtn7.SelectImage = ((System.Drawing.Image)(resources.GetObject("rdbtn7.SelectImage")));
            this.rdbtn7.Shadow = true;
            this.rdbtn7.Size = new System.Drawing.Size(14, 14);
            this.rdbtn7.TabIndex = 6;
            this.rdbtn7.TabStop = false;
            this.rdbtn7.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.rdbtn7.usItemNo = ((byte)(6));
            // 
            // rdbtn6
            // 
            this.rdbtn6.BackColor = System.Drawing.Color.Transparent;
            this.rdbtn6.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.rdbtn6.bBackGroundImage = false;
            this.rdbtn6.Checked = false;
            this.rdbtn6.Font = new System.Drawing.Font("Verdana", 7F);
            this.rdbtn6.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.rdbtn6.Location = new System.Drawing.Point(122, 1);
            this.rdbtn6.Name = "rdbtn6";
            this.rdbtn6.SelectImage = ((System.Drawing.Image)(resources.GetObject("rdbtn6.SelectImage")));
            this.rdbtn6.Shadow = true;
            this.rdbtn6.Size = new System.Drawing.Size(14, 14);
            this.rdbtn6.TabIndex = 5;
            this.rdbtn6.TabStop = false;
            this.rdbtn6.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.rdbtn6.usItemNo = ((byte)(5));
            // 
            // rdbtn5
            // 
            this.rdbtn5.BackColor = System.Drawing.Color.Transparent;
            this.rdbtn5.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.rdbtn5.bBackGroundImage = false;
            this.rdbtn5.Checked = false;
            this.rdbtn5.Font = new System.Drawing.Font("Verdana", 7F);
            this.rdbtn5.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.rdbtn5.Location = new System.Drawing.Point(98, 1);
            this.rdbtn5.Name = "rdbtn5";
            this.rdbtn5.SelectImage = ((System.Drawing.Image)(resources.GetObject("rdbtn5.SelectImage")));
            this.rdbtn5.Shadow = true;
            this.rdbtn5.Size = new System.Drawing.Size(14, 14);
            this.rdbtn5.TabIndex = 4;
            this.rdbtn5.TabStop = false;
            this.rdbtn5.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.rdbtn5.usItemNo = ((byte)(4));
            // 
            // rdbtn4
            // 
            this.rdbtn4.BackColor = System.Drawing.Color.Transparent;
            this.rdbtn4.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.rdbtn4.bBackGroundImage = false;
            this.rdbtn4.Checked = false;
            this.rdbtn4.Font = new System.Drawing.Font("Verdana", 7F);
            this.rdbtn4.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.rdbtn4.Location = new System.Drawing.Point(74, 1);
            this.rdbtn4.Name = "rdbtn4";
            this.rdbtn4.SelectImage = ((System.Drawing.Image)(resources.GetObject("rdbtn4.SelectImage")));
            this.rdbtn4.Shadow = true;
            this.rdbtn4.Size = new System.Drawing.Size(14, 14);
            this.rdbtn4.TabIndex = 3;
            this.rdbtn4.TabStop = false;
            this.rdbtn4.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.rdbtn4.usItemNo = ((byte)(3));
            // 
            // rdbtn3
            // 
            this.rdbtn3.BackColor = System.Drawing.Color.Transparent;
            this.rdbtn3.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.rdbtn3.bBackGroundImage = false;
            this.rdbtn3.Checked = false;
            this.rdbtn3.Font = new System.Drawing.Font("Verdana", 7F);
            this.rdbtn3.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.rdbtn3.Location = new System.Drawing.Point(50, 1);
            this.rdbtn3.Name = "rdbtn3";
            this.rdbtn3.SelectImage = ((System.Drawing.Image)(resources.GetObject("rdbtn3.SelectImage")));
            this.rdbtn3.Shadow = true;
            this.rdbtn3.Size = new System.Drawing.Size(14, 14);
            this.rdbtn3.TabIndex = 2;
            this.rdbtn3.TabStop = false;
            this.rdbtn3.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.rdbtn3.usItemNo = ((byte)(2));
            // 
            // rdbtn2
            // 
            this.rdbtn2.BackColor = System.Drawing.Color.Transparent;
            this.rdbtn2.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.rdbtn2.bBackGroundImage = false;
            this.rdbtn2.Checked = false;
            this.rdbtn2.Font = new System.Drawing.Font("Verdana", 7F);
            this.rdbtn2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.rdbtn2.Location = new System.Drawing.Point(26, 1);
            this.rdbtn2.Name = "rdbtn2";
            this.rdbtn2.SelectImage = ((System.Drawing.Image)(resources.GetObject("rdbtn2.SelectImage")));
            this.rdbtn2.Shadow = true;
            this.rdbtn2.Size = new System.Drawing.Size(14, 14);
            this.rdbtn2.TabIndex = 1;
            this.rdbtn2.TabStop = false;
            this.rdbtn2.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.rdbtn2.usItemNo = ((byte)(1));
            // 
            // rdbtn1
            // 
            this.rdbtn1.BackColor = System.Drawing.Color.Transparent;
            this.rdbtn1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.rdbtn1.bBackGroundImage = false;
            this.rdbtn1.Checked = false;
            this.rdbtn1.Font = new System.Drawing.Font("Verdana", 7F);
            this.rdbtn1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.rdbtn1.Location = new System.Drawing.Point(2, 1);
            this.rdbtn1.Name = "rdbtn1";
            this.rdbtn1.SelectImage = ((System.Drawing.Image)(resources.GetObject("rdbtn1.SelectImage")));
            this.rdbtn1.Shadow = true;
            this.rdbtn1.Size = new System.Drawing.Size(14, 14);
            this.rdbtn1.TabIndex = 0;
            this.rdbtn1.TabStop = false;
            this.rdbtn1.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.rdbtn1.usItemNo = ((byte)(0));
            // 
            // lblTitle
            // 
            this.lblTitle.BackColor = System.Drawing.Color.Transparent;
            this.lblTitle.fAlignment = 0F;
            this.lblTitle.Location = new System.Drawing.Point(26, 1);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Shadow = true;
            this.lblTitle.Size = new System.Drawing.Size(100, 15);
            this.lblTitle.TabIndex = 1;
            this.lblTitle.TabStop = false;
            this.lblTitle.Text = "   ";
            this.lblTitle.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.lblTitle.TextColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.lblTitle.TextFont = new System.Drawing.Font("Verdana", 7F);
            // 
            // CtmHorizon7RadioButton
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.AutoSize = true;
            this.Controls.Add(this.ctmGroupBox);
            this.Controls.Add(this.lblTitle);
            this.Name = "CtmHorizon7RadioButton";
            this.Size = new System.Drawing.Size(222, 53);
            ((System.ComponentModel.ISupportInitialize)(this.pictMoreStr)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictLessStr)).EndInit();
            this.ctmGroupBox.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.PictureBox pictLessStr;
        private System.Windows.Forms.PictureBox pictMoreStr;
        public LanveNor.Ui.Control.CtmRadioButton rdbtn1;
        public LanveNor.Ui.Control.CtmRadioButton rdbtn2;
        public LanveNor.Ui.Control.CtmRadioButton rdbtn3;
        public LanveNor.Ui.Control.CtmRadioButton rdbtn4;
        public LanveNor.Ui.Control.CtmRadioButton rdbtn5;
        public LanveNor.Ui.Control.CtmRadioButton rdbtn6;
        public LanveNor.Ui.Control.CtmRadioButton rdbtn7;
        public LanveNor.Ui.Control.CtmGroupBox ctmGroupBox;
        public LanveNor.Ui.Control.CtmShadowLabel lblTitle;

        //*** ここより下にメソッドなどを定義（自由領域）***//
    }
}
