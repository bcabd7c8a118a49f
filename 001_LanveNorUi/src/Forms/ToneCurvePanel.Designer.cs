namespace LanveNor.Ui.Forms
{
    partial class ToneCurvePanel
    {
        /// <summary> 
        /// 必要なデザイナ変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region コンポーネント デザイナで生成されたコード

        /// <summary> 
        /// デザイナ サポートに必要なメソッドです。
        /// このメソッドの内容をコード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ToneCurvePanel));
            this.cmbCurveMode = new Ui.UiParts.CtmCmbCurveMode();
            this.ctmToneCurve = new LanveNor.Ui.Forms.CtmToneCurve();
            this.mltSliderHighlight = new Ui.UiParts.CtmAdjustSlider();
            this.mltSliderLight = new Ui.UiParts.CtmAdjustSlider();
            this.mltSliderDark = new Ui.UiParts.CtmAdjustSlider();
            this.mltSliderShadow = new Ui.UiParts.CtmAdjustSlider();
            this.btnReset = new Ui.Control.CtmCmnButton();
            this.SuspendLayout();
            // 
            // BtnPaletteOpen
            // 
            this.BtnPaletteOpen.FlatAppearance.BorderSize = 0;
            this.BtnPaletteOpen.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.BtnPaletteOpen.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.BtnPaletteOpen.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.BtnPaletteOpen.Image = ((System.Drawing.Image)(resources.GetObject("BtnPaletteOpen.Image")));
            this.LblPaletteTilete.TabIndex = 6;
            // 
            // cmbCurveMode
            // 
            this.cmbCurveMode.AllLineDisp = true;
            this.cmbCurveMode.BackColor = System.Drawing.Color.Transparent;
            this.cmbCurveMode.CbPaletteParam = null;
            this.cmbCurveMode.CbPaletteParamBatch = null;
            this.cmbCurveMode.DropDownLines = 1;
            this.cmbCurveMode.eIconSize = LanveNor.Ui.Common.ECharIconSize.E_CHARICON_SIZE_NORMAL;
            this.cmbCurveMode.Enabled = false;
            this.cmbCurveMode.Font = new System.Drawing.Font("Verdana", 6.75F);
            this.cmbCurveMode.IconSizeFix = true;
            this.cmbCurveMode.Location = new System.Drawing.Point(10, 34);
            this.cmbCurveMode.Name = "cmbColorMode";
            this.cmbCurveMode.SelectedIndex = -1;
            this.cmbCurveMode.SelectedItem = null;
            this.cmbCurveMode.SelectedText = "E_STR_INFO_TONE_CURVE_ORIGINAL";
            this.cmbCurveMode.Size = new System.Drawing.Size(218, 22);
            this.cmbCurveMode.TabIndex = 0;
            // 
            // ctmToneCurve
            // 
            this.ctmToneCurve.BackColor = System.Drawing.Color.Transparent;
            this.ctmToneCurve.Location = new System.Drawing.Point(0, 34);
            this.ctmToneCurve.Name = "ctmToneCurve";
            this.ctmToneCurve.Size = new System.Drawing.Size(236, 220);
            this.ctmToneCurve.TabIndex = 0;
            // 
            // mltSliderHighlight
            // 
            this.mltSliderHighlight.AutoSize = true;
            this.mltSliderHighlight.BackColor = System.Drawing.Color.Transparent;
            this.mltSliderHighlight.CbPaletteParam = null;
            this.mltSliderHighlight.CbPaletteParamBatch = null;
            this.mltSliderHighlight.Den = 0;
            this.mltSliderHighlight.Id = LanveNor.Common.EAdjustmentParameters.E_FID_srHighlightCurve;
            this.mltSliderHighlight.Location = new System.Drawing.Point(15, 362);
            this.mltSliderHighlight.Name = "mltSliderHighlight";
            this.mltSliderHighlight.Size = new System.Drawing.Size(218, 37);
            this.mltSliderHighlight.TabIndex = 4;
            this.mltSliderHighlight.Text = "E_STR_ADJ_TONE_CURVE_HILIGHT";
            // 
            // mltSliderLight
            // 
            this.mltSliderLight.AutoSize = true;
            this.mltSliderLight.BackColor = System.Drawing.Color.Transparent;
            this.mltSliderLight.CbPaletteParam = null;
            this.mltSliderLight.CbPaletteParamBatch = null;
            this.mltSliderLight.Den = 0;
            this.mltSliderLight.Id = LanveNor.Common.EAdjustmentParameters.E_FID_srLightCurve;
            this.mltSliderLight.Location = new System.Drawing.Point(15, 327);
            this.mltSliderLight.Name = "mltSliderLight";
            this.mltSliderLight.Size = new System.Drawing.Size(218, 37);
            this.mltSliderLight.TabIndex = 3;
            this.mltSliderLight.Text = "E_STR_ADJ_TONE_CURVE_SHADOW";
            // 
            // mltSliderDark
            // 
            this.mltSliderDark.AutoSize = true;
            this.mltSliderDark.BackColor = System.Drawing.Color.Transparent;
            this.mltSliderDark.CbPaletteParam = null;
            this.mltSliderDark.CbPaletteParamBatch = null;
            this.mltSliderDark.Den = 0;
            this.mltSliderDark.Id = LanveNor.Common.EAdjustmentParameters.E_FID_srDarkCurve;
            this.mltSliderDark.Location = new System.Drawing.Point(15, 292);
            this.mltSliderDark.Name = "mltSliderDark";
            this.mltSliderDark.Size = new System.Drawing.Size(218, 37);
            this.mltSliderDark.TabIndex = 2;
            this.mltSliderDark.Text = "E_STR_ADJ_TONE_CURVE_CONTRUST";
            // 
            // mltSliderShadow
            // 
            this.mltSliderShadow.AutoSize = true;
            this.mltSliderShadow.BackColor = System.Drawing.Color.Transparent;
            this.mltSliderShadow.CbPaletteParam = null;
            this.mltSliderShadow.CbPaletteParamBatch = null;
            this.mltSliderShadow.Den = 0;
            this.mltSliderShadow.Id = LanveNor.Common.EAdjustmentParameters.E_FID_srShadowCurve;
            this.mltSliderShadow.Location = new System.Drawing.Point(15, 257);
            this.mltSliderShadow.Name = "mltSliderShadow";
            this.mltSliderShadow.Size = new System.Drawing.Size(218, 37);
            this.mltSliderShadow.TabIndex = 1;
            this.mltSliderShadow.Text = "E_STR_ADJ_TONE_CURVE_EXPOSURE";
            // 
            // btnReset
            // 
            this.btnReset.BackColor = System.Drawing.Color.Transparent;
            this.btnReset.bFocusedMouseOperation = false;
            this.btnReset.bSeton = false;
            this.btnReset.clickImage = ((System.Drawing.Image)(resources.GetObject("btnReset.clickImage")));
            this.btnReset.ePicerMode = LanveNor.Common.E_SELF_ADJ.E_SELF_ADJ_NONE;
            this.btnReset.FlatAppearance.BorderSize = 0;
            this.btnReset.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.btnReset.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnReset.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnReset.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnReset.ForeColor = System.Drawing.Color.White;
            this.btnReset.imageSize = 1;
            this.btnReset.Location = new System.Drawing.Point(122, 403);
            this.btnReset.Name = "btnReset";
            this.btnReset.nonactive = ((System.Drawing.Image)(resources.GetObject("btnReset.stayImage")));
            this.btnReset.onrolloverImage = ((System.Drawing.Image)(resources.GetObject("btnReset.onrolloverImage")));
            this.btnReset.onStayImage = ((System.Drawing.Image)(resources.GetObject("btnReset.onStayImage")));
            this.btnReset.rolloverImage = ((System.Drawing.Image)(resources.GetObject("btnReset.rolloverImage")));
            this.btnReset.Size = new System.Drawing.Size(108, 22);
            this.btnReset.stayImage = ((System.Drawing.Image)(resources.GetObject("btnReset.stayImage")));
            this.btnReset.Tab = false;
            this.btnReset.TabIndex = 5;
            this.btnReset.Text = "E_STR_ADJ_TONE_CURVE_RESET";
            this.btnReset.ticked = false;
            this.btnReset.ToneDown = false;
            this.btnReset.Universal = true;
            this.btnReset.UseVisualStyleBackColor = false;
            this.btnReset.Click += new System.EventHandler(this.btnReset_Click);
            // 
            // ToneCurvePanel
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.Controls.Add(this.cmbCurveMode);
            this.Controls.Add(this.btnReset);
            this.Controls.Add(this.ctmToneCurve);
            this.Controls.Add(this.mltSliderHighlight);
            this.Controls.Add(this.mltSliderLight);
            this.Controls.Add(this.mltSliderDark);
            this.Controls.Add(this.mltSliderShadow);
            this.eProcessMode = LanveNor.Ui.AdustPalette.EPaletteProcessMode.E_PROCESS_MODE_Both;
            this.Name = "ToneCurvePanel";
            this.Size = new System.Drawing.Size(236, 443);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        /// <summary>
        /// マルチ型スライダ(シャドウ)
        /// </summary>
        private Ui.UiParts.CtmAdjustSlider mltSliderShadow;

        /// <summary>
        /// マルチ型スライダ(ダーク)
        /// </summary>
        private Ui.UiParts.CtmAdjustSlider mltSliderDark;

        /// <summary>
        /// マルチ型スライダ(ライト)
        /// </summary>
        private Ui.UiParts.CtmAdjustSlider mltSliderLight;

        /// <summary>
        /// マルチ型スライダ(ハイライト)
        /// </summary>
        private Ui.UiParts.CtmAdjustSlider mltSliderHighlight;

        /// <summary>
        /// リセットボタン
        /// </summary>
        private Ui.Control.CtmCmnButton btnReset;
        private Ui.UiParts.CtmCmbCurveMode cmbCurveMode;
        private LanveNor.Ui.Forms.CtmToneCurve ctmToneCurve;
    }
}
