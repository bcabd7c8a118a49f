/*
 * Shows the X and Y coordinates and the R, G and B values of one pixel in a palette panel. The
 * constructor builds the designer layout and hooks the palette button's Tab key. It then looks up
 * a display string for each of the five items and styles its title and value labels from the
 * result. Afterwards setHighFrequencyInfo writes new numbers into the five value labels and
 * repaints at once. The title labels never change after construction.
 */
using LanveNor.Common;
using LanveNor.Manager.PreferenceManager;
using LanveNor.Ui.Forms;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace LanveNor.Ui.Forms
{
    public class PixelPositionPanel : CtmPalettePanel
    {
        private System.ComponentModel.IContainer components;
        private LanveNor.Ui.Control.CtmShadowLabel lblXTitle;
        private LanveNor.Ui.Control.CtmShadowLabel lblYTitle;
        private LanveNor.Ui.Control.CtmShadowLabel lblXValue;
        private LanveNor.Ui.Control.CtmShadowLabel lblYValue;
        private LanveNor.Ui.Control.CtmShadowLabel lblGValue;
        private LanveNor.Ui.Control.CtmShadowLabel lblRValue;
        private LanveNor.Ui.Control.CtmShadowLabel lblGTitle;
        private LanveNor.Ui.Control.CtmShadowLabel lblRTitle;
        private LanveNor.Ui.Control.CtmShadowLabel lblBValue;
        private LanveNor.Ui.Control.CtmShadowLabel lblBTitle;
        private LanveNor.Ui.Control.GeneralPurposeControl generalPurposeControl1;

        public PixelPositionPanel()
        {
            InitializeComponent();
            // Tab on the palette button is handled below so focus can leave the panel for the
            // guide's head control.
            BtnPaletteOpen.TabKeyDownEvent += new EventHandler(this.BtnPaletteOpen_TabKeyDownEvent);
            // 文字列取得
            String xStringTitle = StringTextUtility.GetStringText("E_STR_ADJ_PIXELINFO_X");
            StringTxtData strData = PreferenceManager.getStringTxtData(xStringTitle);
            // When no entry is found, both labels keep the designer's key text and white Verdana 7
            // font, so the raw key string is what appears.
            if (strData != null)
            {
                // 文字列設定
                this.lblXTitle.Text = strData.Text;
                this.lblXTitle.TextColor = strData.StringColor;
                this.lblXTitle.TextFont = strData.StringFont;
                this.lblXTitle.TextColor = strData.StringColor;

                // The value label takes the title's color and font but starts empty, so nothing
                // shows until the first setHighFrequencyInfo call. The same pattern repeats for Y,
                // R, G and B below.
                this.lblXValue.Text = "";
                this.lblXValue.TextColor = strData.StringColor;
                this.lblXValue.TextFont = strData.StringFont;

            }
            // 文字列取得
            String yStringTitle = StringTextUtility.GetStringText("E_STR_ADJ_PIXELINFO_Y");
            strData = PreferenceManager.getStringTxtData(yStringTitle);
            if (strData != null)
            {
                // 文字列設定
                this.lblYTitle.Text = strData.Text;
                this.lblYTitle.TextColor = strData.StringColor;
                this.lblYTitle.TextFont = strData.StringFont;

                this.lblYValue.Text = "";
                this.lblYValue.TextColor = strData.StringColor;
                this.lblYValue.TextFont = strData.StringFont;

            }
            // 文字列取得
            String rStringTitle = StringTextUtility.GetStringText("E_STR_ADJ_PIXELINFO_R");
            strData = PreferenceManager.getStringTxtData(rStringTitle);
            if (strData != null)
            {
                // 文字列設定
                this.lblRTitle.Text = strData.Text;
                this.lblRTitle.TextColor = strData.StringColor;
                this.lblRTitle.TextFont = strData.StringFont;

                this.lblRValue.Text = "";
                this.lblRValue.TextColor = strData.StringColor;
                this.lblRValue.TextFont = strData.StringFont;

            }
            // 文字列取得
            String gStringTitle = StringTextUtility.GetStringText("E_STR_ADJ_PIXELINFO_G");
            strData = PreferenceManager.getStringTxtData(gStringTitle);
            if (strData != null)
            {
                // 文字列設定
                this.lblGTitle.Text = strData.Text;
                this.lblGTitle.TextColor = strData.StringColor;
                this.lblGTitle.TextFont = strData.StringFont;

                this.lblGValue.Text = "";
                this.lblGValue.TextColor = strData.StringColor;
                this.lblGValue.TextFont = strData.StringFont;

            }
            // 文字列取得
            String bStringTitle = StringTextUtility.GetStringText("E_STR_ADJ_PIXELINFO_B");
            strData = PreferenceManager.getStringTxtData(bStringTitle);
            if (strData != null)
            {
                // 文字列設定
                this.lblBTitle.Text = strData.Text;
                this.lblBTitle.TextColor = strData.StringColor;
                this.lblBTitle.TextFont = strData.StringFont;

                this.lblBValue.Text = "";
                this.lblBValue.TextColor = strData.StringColor;
                this.lblBValue.TextFont = strData.StringFont;
            }
        }
        #region Tabキーを押下したときの処理
        //--------------------------------------------------------------------------
        // Tabキーを押下したときの処理
        //--------------------------------------------------------------------------
        private void BtnPaletteOpen_TabKeyDownEvent(object sender, EventArgs e)
        {
            // Shift+Tab is left to the default handling; any other Tab moves focus to the guide's
            // head control and sets TabKeyFlag on the button.
            if (ModifierKeys != Keys.Shift)
            {
                PaletteParam.Guide.HeadControl.Focus();
                BtnPaletteOpen.TabKeyFlag = true;
            }
        }
        #endregion

        /// <summary>
        /// Sets the high frequency information.
        /// </summary>
        /// <param name="pos">The position.</param>
        /// <param name="posColor">Color of the position.</param>
        public void setHighFrequencyInfo(Point pos, Color posColor)
        {
            // Layout is suspended while the five labels change and resumed without a layout pass.
            // Refresh forces an immediate repaint. For example, pos (120, 45) and
            // Color.FromArgb(255, 10, 200, 30) show "120", "45", "10", "200" and "30"; alpha is
            // never displayed.
            this.SuspendLayout();

            lblXValue.Text = pos.X.ToString();
            lblYValue.Text = pos.Y.ToString();
            lblRValue.Text = posColor.R.ToString();
            lblGValue.Text = posColor.G.ToString();
            lblBValue.Text = posColor.B.ToString();
            this.Refresh();
            this.ResumeLayout(false);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Coordinates sit in a left column, with titles at x 31 and values at x 47. Colors sit in
        /// a right column, with titles near x 150 and values at x 170. generalPurposeControl1 at x
        /// 114 shows the Info_Bar image between the two columns. Each SetChildIndex(..., 0) call
        /// moves that control to the front, so the last one called, generalPurposeControl1, ends up
        /// on top.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LanveNor.Ui.Forms.PixelPositionPanel));
            this.lblXTitle = new LanveNor.Ui.Control.CtmShadowLabel();
            this.lblYTitle = new LanveNor.Ui.Control.CtmShadowLabel();
            this.lblXValue = new LanveNor.Ui.Control.CtmShadowLabel();
            this.lblYValue = new LanveNor.Ui.Control.CtmShadowLabel();
            this.lblGValue = new LanveNor.Ui.Control.CtmShadowLabel();
            this.lblRValue = new LanveNor.Ui.Control.CtmShadowLabel();
            this.lblGTitle = new LanveNor.Ui.Control.CtmShadowLabel();
            this.lblRTitle = new LanveNor.Ui.Control.CtmShadowLabel();
            this.lblBValue = new LanveNor.Ui.Control.CtmShadowLabel();
            this.lblBTitle = new LanveNor.Ui.Control.CtmShadowLabel();
            this.generalPurposeControl1 = new LanveNor.Ui.Control.GeneralPurposeControl();
            this.SuspendLayout();
            // 
            // BtnPaletteOpen
            // 
            this.BtnPaletteOpen.FlatAppearance.BorderSize = 0;
            this.BtnPaletteOpen.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.BtnPaletteOpen.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.BtnPaletteOpen.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.BtnPaletteOpen.Image = ((System.Drawing.Image)(resources.GetObject("BtnPaletteOpen.Image")));
            this.BtnPaletteOpen.TabIndex = 0;
            // 
            // LblPaletteTilete
            // 
            this.LblPaletteTilete.TabIndex = 1;
            this.LblPaletteTilete.TabStop = false;
            // 
            // lblXTitle
            // 
            this.lblXTitle.BackColor = System.Drawing.Color.Transparent;
            this.lblXTitle.fAlignment = 0F;
            this.lblXTitle.Location = new System.Drawing.Point(31, 32);
            this.lblXTitle.Name = "lblXTitle";
            this.lblXTitle.Shadow = true;
            this.lblXTitle.Size = new System.Drawing.Size(20, 20);
            this.lblXTitle.TabIndex = 2;
            this.lblXTitle.TabStop = false;
            this.lblXTitle.Text = "E_STR_ADJ_PIXELINFO_X";
            this.lblXTitle.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.lblXTitle.TextColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.lblXTitle.TextFont = new System.Drawing.Font("Verdana", 7F);
            // 
            // lblYTitle
            // 
            this.lblYTitle.BackColor = System.Drawing.Color.Transparent;
            this.lblYTitle.fAlignment = 0F;
            this.lblYTitle.Location = new System.Drawing.Point(31, 46);
            this.lblYTitle.Name = "lblYTitle";
            this.lblYTitle.Shadow = true;
            this.lblYTitle.Size = new System.Drawing.Size(20, 20);
            this.lblYTitle.TabIndex = 3;
            this.lblYTitle.TabStop = false;
            this.lblYTitle.Text = "E_STR_ADJ_PIXELINFO_Y";
            this.lblYTitle.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.lblYTitle.TextColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.lblYTitle.TextFont = new System.Drawing.Font("Verdana", 7F);
            // 
            // lblXValue
            // 
            this.lblXValue.BackColor = System.Drawing.Color.Transparent;
            this.lblXValue.fAlignment = 0F;
            this.lblXValue.Location = new System.Drawing.Point(47, 32);
            this.lblXValue.Name = "lblXValue";
            this.lblXValue.Shadow = true;
            this.lblXValue.Size = new System.Drawing.Size(47, 20);
            this.lblXValue.TabIndex = 4;
            this.lblXValue.TabStop = false;
            this.lblXValue.Text = "E_STR_ADJ_PIXELINFO_X";
            this.lblXValue.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.lblXValue.TextColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.lblXValue.TextFont = new System.Drawing.Font("Verdana", 7F);
            // 
            // lblYValue
            // 
            this.lblYValue.BackColor = System.Drawing.Color.Transparent;
            this.lblYValue.fAlignment = 0F;
            this.lblYValue.Location = new System.Drawing.Point(47, 46);
            this.lblYValue.Name = "lblYValue";
            this.lblYValue.Shadow = true;
            this.lblYValue.Size = new System.Drawing.Size(47, 20);
            this.lblYValue.TabIndex = 5;
            this.lblYValue.TabStop = false;
            this.lblYValue.Text = "E_STR_ADJ_PIXELINFO_Y";
            this.lblYValue.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.lblYValue.TextColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.lblYValue.TextFont = new System.Drawing.Font("Verdana", 7F);
            // 
            // lblGValue
            // 
            this.lblGValue.BackColor = System.Drawing.Color.Transparent;
            this.lblGValue.fAlignment = 0F;
            this.lblGValue.Location = new System.Drawing.Point(170, 46);
            this.lblGValue.Name = "lblGValue";
            this.lblGValue.Shadow = true;
            this.lblGValue.Size = new System.Drawing.Size(47, 20);
            this.lblGValue.TabIndex = 11;
            this.lblGValue.TabStop = false;
            this.lblGValue.Text = "E_STR_ADJ_PIXELINFO_G";
            this.lblGValue.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.lblGValue.TextColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.lblGValue.TextFont = new System.Drawing.Font("Verdana", 7F);
            // 
            // lblRValue
            // 
            this.lblRValue.BackColor = System.Drawing.Color.Transparent;
            this.lblRValue.fAlignment = 0F;
            this.lblRValue.Location = new System.Drawing.Point(170, 32);
            this.lblRValue.Name = "lblRValue";
            this.lblRValue.Shadow = true;
            this.lblRValue.Size = new System.Drawing.Size(47, 20);
            this.lblRValue.TabIndex = 10;
            this.lblRValue.TabStop = false;
            this.lblRValue.Text = "E_STR_ADJ_PIXELINFO_R";
            this.lblRValue.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.lblRValue.TextColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.lblRValue.TextFont = new System.Drawing.Font("Verdana", 7F);
            // 
            // lblGTitle
            // 
            this.lblGTitle.BackColor = System.Drawing.Color.Transparent;
            this.lblGTitle.fAlignment = 0F;
            this.lblGTitle.Location = new System.Drawing.Point(150, 46);
            this.lblGTitle.Name = "lblGTitle";
            this.lblGTitle.Shadow = true;
            this.lblGTitle.Size = new System.Drawing.Size(20, 20);
            this.lblGTitle.TabIndex = 8;
            this.lblGTitle.TabStop = false;
            this.lblGTitle.Text = "E_STR_ADJ_PIXELINFO_G";
            this.lblGTitle.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.lblGTitle.TextColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.lblGTitle.TextFont = new System.Drawing.Font("Verdana", 7F);
            // 
            // lblRTitle
            // 
            this.lblRTitle.BackColor = System.Drawing.Color.Transparent;
            this.lblRTitle.fAlignment = 0F;
            this.lblRTitle.Location = new System.Drawing.Point(151, 32);
            this.lblRTitle.Name = "lblRTitle";
            this.lblRTitle.Shadow = true;
            this.lblRTitle.Size = new System.Drawing.Size(20, 20);
            this.lblRTitle.TabIndex = 7;
            this.lblRTitle.TabStop = false;
            this.lblRTitle.Text = "E_STR_ADJ_PIXELINFO_R";
            this.lblRTitle.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.lblRTitle.TextColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.lblRTitle.TextFont = new System.Drawing.Font("Verdana", 7F);
            // 
            // lblBValue
            // 
            this.lblBValue.BackColor = System.Drawing.Color.Transparent;
            this.lblBValue.fAlignment = 0F;
            this.lblBValue.Location = new System.Drawing.Point(170, 61);
            this.lblBValue.Name = "lblBValue";
            this.lblBValue.Shadow = true;
            this.lblBValue.Size = new System.Drawing.Size(47, 20);
            this.lblBValue.TabIndex = 12;
            this.lblBValue.TabStop = false;
            this.lblBValue.Text = "E_STR_ADJ_PIXELINFO_B";
            this.lblBValue.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.lblBValue.TextColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.lblBValue.TextFont = new System.Drawing.Font("Verdana", 7F);
            // 
            // lblBTitle
            // 
            this.lblBTitle.BackColor = System.Drawing.Color.Transparent;
            this.lblBTitle.fAlignment = 0F;
            this.lblBTitle.Location = new System.Drawing.Point(151, 61);
            this.lblBTitle.Name = "lblBTitle";
            this.lblBTitle.Shadow = true;
            this.lblBTitle.Size = new System.Drawing.Size(20, 20);
            this.lblBTitle.TabIndex = 9;
            this.lblBTitle.TabStop = false;
            this.lblBTitle.Text = "E_STR_ADJ_PIXELINFO_B";
            this.lblBTitle.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.lblBTitle.TextColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.lblBTitle.TextFont = new System.Drawing.Font("Verdana", 7F);
            // 
            // generalPurposeControl1
            // 
            this.generalPurposeControl1.BackgroundImage = global::LanveNor.Properties.Resources.Info_Bar;
            this.generalPurposeControl1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.generalPurposeControl1.Location = new System.Drawing.Point(114, 27);
            this.generalPurposeControl1.Name = "generalPurposeControl1";
            this.generalPurposeControl1.Size = new System.Drawing.Size(11, 56);
            this.generalPurposeControl1.TabIndex = 6;
            this.generalPurposeControl1.TabStop = false;
            // 
            // PixelPositionPanel
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.Controls.Add(this.generalPurposeControl1);
            this.Controls.Add(this.lblBValue);
            this.Controls.Add(this.lblBTitle);
            this.Controls.Add(this.lblGValue);
            this.Controls.Add(this.lblRValue);
            this.Controls.Add(this.lblGTitle);
            this.Controls.Add(this.lblRTitle);
            this.Controls.Add(this.lblYValue);
            this.Controls.Add(this.lblXValue);
            this.Controls.Add(this.lblYTitle);
            this.Controls.Add(this.lblXTitle);
            this.Name = "PixelPositionPanel";
            this.Size = new System.Drawing.Size(236, 94);
            this.Controls.SetChildIndex(this.lblXTitle, 0);
            this.Controls.SetChildIndex(this.lblYTitle, 0);
            this.Controls.SetChildIndex(this.lblXValue, 0);
            this.Controls.SetChildIndex(this.lblYValue, 0);
            this.Controls.SetChildIndex(this.BtnPaletteOpen, 0);
            this.Controls.SetChildIndex(this.LblPaletteTilete, 0);
            this.Controls.SetChildIndex(this.lblRTitle, 0);
            this.Controls.SetChildIndex(this.lblGTitle, 0);
            this.Controls.SetChildIndex(this.lblRValue, 0);
            this.Controls.SetChildIndex(this.lblGValue, 0);
            this.Controls.SetChildIndex(this.lblBTitle, 0);
            this.Controls.SetChildIndex(this.lblBValue, 0);
            this.Controls.SetChildIndex(this.generalPurposeControl1, 0);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
