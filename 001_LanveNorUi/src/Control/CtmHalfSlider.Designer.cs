using System;
using System.ComponentModel;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;
using LanveNor;

namespace LanveNor.Ui.Control;


partial class CtmHalfSlider
{
    /// <summary> 
    /// 設計工具所需的變數。
    /// </summary>
    private IContainer components = null;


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

    #region Component Designer generated code

    /// <summary> 
    /// 此為設計工具支援所必須的方法 - 請勿使用程式碼編輯器修改
    /// 這個方法的內容。
    /// </summary>
    private void InitializeComponent()
    {
        ComponentResourceManager resources = new ComponentResourceManager(typeof(CtmMultiSlider));
        this.ctmSlider = new CtmSliderHalf();
        this.ctmButtonL = new CtmButtonRepair();
        this.ctmButtonR = new CtmButtonRepair();
        ((System.ComponentModel.ISupportInitialize)(this.ctmSlider)).BeginInit();
        this.SuspendLayout();
        // 
        // ctmSlider
        // 
        this.ctmSlider.AutoSize = false;
        this.ctmSlider.BackColor = System.Drawing.Color.Transparent;
        this.ctmSlider.backimage = ((System.Drawing.Image)(resources.GetObject("ctmSlider.backimage")));
        this.ctmSlider.Location = new System.Drawing.Point(16, 91);
        this.ctmSlider.Name = "ctmSlider";
        this.ctmSlider.PnlParent = null;
        this.ctmSlider.Size = new System.Drawing.Size(158, 19);
        this.ctmSlider.TabIndex = 0;
        this.ctmSlider.TickStyle = System.Windows.Forms.TickStyle.None;
        this.ctmSlider.ZeroStart = false;
        // 
        // ctmButtonL
        // 
        this.ctmButtonL.AutoSize = true;
        this.ctmButtonL.BackgroundImage = ((System.Drawing.Image)(LanveNor.Properties.Resources.Thumb_Small_Stay1));
        this.ctmButtonL.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
        this.ctmButtonL.bSwitch = false;
        this.ctmButtonL.bSwitchStatus = false;
        this.ctmButtonL.ImageClick = LanveNor.Properties.Resources.Thumb_Small_click1;
        this.ctmButtonL.ImageNonActive = LanveNor.Properties.Resources.Thumb_Small_non_active1;
        this.ctmButtonL.ImageRollover = LanveNor.Properties.Resources.Thumb_Small_rollover1;
        this.ctmButtonL.ImageRolloverOn = null;
        this.ctmButtonL.ImageStay = LanveNor.Properties.Resources.Thumb_Small_Stay1;
        this.ctmButtonL.ImageStayOn = null;
        this.ctmButtonL.Location = new System.Drawing.Point(16, 22);
        this.ctmButtonL.Name = "ctmButtonL";
        this.ctmButtonL.Size = new System.Drawing.Size(35, 34);
        this.ctmButtonL.TabStop = false;
        this.ctmButtonL.ToolTipText = null;
        this.ctmButtonL.Click += new System.EventHandler(this.ctmButtonL_Click);
        this.ctmButtonL.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ctmButtonL_KeyDown);
        // 
        // ctmButtonR
        // 
        this.ctmButtonR.AutoSize = true;
        this.ctmButtonR.BackgroundImage = ((System.Drawing.Image)(LanveNor.Properties.Resources.Thumb_Large_stay1));
        this.ctmButtonR.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
        this.ctmButtonR.bSwitch = false;
        this.ctmButtonR.bSwitchStatus = false;
        this.ctmButtonR.ImageClick = LanveNor.Properties.Resources.Thumb_Large_click1;
        this.ctmButtonR.ImageNonActive = LanveNor.Properties.Resources.Thumb_Large_non_active1;
        this.ctmButtonR.ImageRollover = LanveNor.Properties.Resources.Thumb_Large_rollover1;
        this.ctmButtonR.ImageRolloverOn = null;
        this.ctmButtonR.ImageStay = LanveNor.Properties.Resources.Thumb_Large_stay1;
        this.ctmButtonR.ImageStayOn = null;
        this.ctmButtonR.Location = new System.Drawing.Point(122, 22);
        this.ctmButtonR.Name = "ctmButtonR";
        this.ctmButtonR.Size = new System.Drawing.Size(35, 34);
        this.ctmButtonR.TabStop = false;
        this.ctmButtonR.ToolTipText = null;
        this.ctmButtonR.Click += new System.EventHandler(this.ctmButtonR_Click);
        this.ctmButtonR.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ctmButtonR_KeyDown);
        // 
        // CtmHalfSlider
        // 
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
        this.Controls.Add(this.ctmButtonR);
        this.Controls.Add(this.ctmButtonL);
        this.Controls.Add(this.ctmSlider);
        this.DoubleBuffered = true;
        this.Name = "CtmHalfSlider";
        this.Size = new System.Drawing.Size(192, 150);
        ((System.ComponentModel.ISupportInitialize)(this.ctmSlider)).EndInit();
        this.ResumeLayout(false);
        this.PerformLayout();
    }

    #endregion

    public CtmButtonRepair ctmButtonL;
    public CtmButtonRepair ctmButtonR;
    public CtmSliderHalf ctmSlider;
}
