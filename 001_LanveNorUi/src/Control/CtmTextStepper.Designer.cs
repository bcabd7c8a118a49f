using LanveNor.Common;

namespace LanveNor.Ui.Control
{
    partial class CtmTextStepper
    {
        /// <summary> 
        /// 設計工具所需的變數。
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary> 
        /// 清除任何使用中的資源。
        /// </summary>
        /// <param name="disposing">如果應該處置 Managed 資源則為 true，否則為 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 元件設計工具產生的程式碼

        /// <summary> 
        /// 此為設計工具支援所需的方法 - 請勿使用程式碼編輯器修改
        /// 這個方法的內容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CtmTextStepper));
            this.lblMid = new LanveNor.Ui.Control.CtmShadowLabel();
            this.ctmBtnL = new LanveNor.Ui.Control.CtmButton();
            this.ctmBtnR = new LanveNor.Ui.Control.CtmButton();
            this.timClickLoop = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            // 
            // lblMid
            // 
            this.lblMid.BackColor = System.Drawing.Color.Transparent;
            this.lblMid.fAlignment = 0F;
            this.lblMid.ForeColor = System.Drawing.Color.White;
            this.lblMid.Location = new System.Drawing.Point(50, 0);
            this.lblMid.Name = "lblMid";
            this.lblMid.Shadow = true;
            this.lblMid.Size = new System.Drawing.Size(100, 23);
            this.lblMid.TabIndex = 0;
            this.lblMid.TabStop = false;
            this.lblMid.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.lblMid.TextColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.lblMid.TextFont = new System.Drawing.Font("Verdana", 7F);
            // 
            // ctmBtnL
            // 
            this.ctmBtnL.BackColor = System.Drawing.Color.Transparent;
            this.ctmBtnL.bSeton = false;
            this.ctmBtnL.clickImage = ((System.Drawing.Image)(resources.GetObject("ctmBtnL.clickImage")));
            this.ctmBtnL.ePicerMode = LanveNor.Common.E_SELF_ADJ.E_SELF_ADJ_NONE;
            this.ctmBtnL.FlatAppearance.BorderSize = 0;
            this.ctmBtnL.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.ctmBtnL.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.ctmBtnL.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.ctmBtnL.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.ctmBtnL.Location = new System.Drawing.Point(156, -3);
            this.ctmBtnL.Margin = new System.Windows.Forms.Padding(0);
            this.ctmBtnL.Name = "ctmBtnL";
            this.ctmBtnL.nonactive = ((System.Drawing.Image)(resources.GetObject("ctmBtnL.nonactive")));
            this.ctmBtnL.onrolloverImage = ((System.Drawing.Image)(resources.GetObject("ctmBtnL.onrolloverImage")));
            this.ctmBtnL.onStayImage = ((System.Drawing.Image)(resources.GetObject("ctmBtnL.onStayImage")));
            this.ctmBtnL.rolloverImage = ((System.Drawing.Image)(resources.GetObject("ctmBtnL.rolloverImage")));
            this.ctmBtnL.Size = new System.Drawing.Size(75, 39);
            this.ctmBtnL.stayImage = ((System.Drawing.Image)(resources.GetObject("ctmBtnL.stayImage")));
            this.ctmBtnL.Tab = false;
            this.ctmBtnL.TabIndex = 0;
            this.ctmBtnL.TabStop = false;
            this.ctmBtnL.ticked = false;
            this.ctmBtnL.ToneDown = false;
            this.ctmBtnL.Universal = false;
            this.ctmBtnL.UseVisualStyleBackColor = false;
            this.ctmBtnL.MouseClick += new System.Windows.Forms.MouseEventHandler(this.ctmBtn_MouseClick);
            this.ctmBtnL.MouseDown += new System.Windows.Forms.MouseEventHandler(this.ctmBtn_MouseDown);
            this.ctmBtnL.MouseLeave += new System.EventHandler(this.ctmBtn_MouseLeave);
            this.ctmBtnL.MouseUp += new System.Windows.Forms.MouseEventHandler(this.ctmBtn_MouseUp);
            // 
            // ctmBtnR
            // 
            this.ctmBtnR.BackColor = System.Drawing.Color.Transparent;
            this.ctmBtnR.bSeton = false;
            this.ctmBtnR.clickImage = ((System.Drawing.Image)(resources.GetObject("ctmBtnR.clickImage")));
            this.ctmBtnR.ePicerMode = LanveNor.Common.E_SELF_ADJ.E_SELF_ADJ_NONE;
            this.ctmBtnR.FlatAppearance.BorderSize = 0;
            this.ctmBtnR.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.ctmBtnR.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.ctmBtnR.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.ctmBtnR.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.ctmBtnR.Location = new System.Drawing.Point(0, 0);
            this.ctmBtnR.Name = "ctmBtnR";
            this.ctmBtnR.nonactive = ((System.Drawing.Image)(resources.GetObject("ctmBtnR.nonactive")));
            this.ctmBtnR.onrolloverImage = ((System.Drawing.Image)(resources.GetObject("ctmBtnR.onrolloverImage")));
            this.ctmBtnR.onStayImage = ((System.Drawing.Image)(resources.GetObject("ctmBtnR.onStayImage")));
            this.ctmBtnR.rolloverImage = ((System.Drawing.Image)(resources.GetObject("ctmBtnR.rolloverImage")));
            this.ctmBtnR.Size = new System.Drawing.Size(61, 33);
            this.ctmBtnR.stayImage = ((System.Drawing.Image)(resources.GetObject("ctmBtnR.stayImage")));
            this.ctmBtnR.Tab = false;
            this.ctmBtnR.TabIndex = 0;
            this.ctmBtnR.TabStop = false;
            this.ctmBtnR.ticked = false;
            this.ctmBtnR.ToneDown = false;
            this.ctmBtnR.Universal = false;
            this.ctmBtnR.UseVisualStyleBackColor = false;
            this.ctmBtnR.MouseClick += new System.Windows.Forms.MouseEventHandler(this.ctmBtn_MouseClick);
            this.ctmBtnR.MouseDown += new System.Windows.Forms.MouseEventHandler(this.ctmBtn_MouseDown);
            this.ctmBtnR.MouseLeave += new System.EventHandler(this.ctmBtn_MouseLeave);
            this.ctmBtnR.MouseUp += new System.Windows.Forms.MouseEventHandler(this.ctmBtn_MouseUp);
            // 
            // CtmTextStepper
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.lblMid);
            this.Controls.Add(this.ctmBtnL);
            this.Controls.Add(this.ctmBtnR);
            this.Name = "CtmTextStepper";
            this.Size = new System.Drawing.Size(233, 47);
            this.ResumeLayout(false);

        }

        #endregion

        private CtmButton ctmBtnR;
        private CtmButton ctmBtnL;
        private CtmShadowLabel lblMid;
        private System.Windows.Forms.Timer timClickLoop;

    }


}
