/*
 * Vignetting palette panel for monochrome processing, with an on/off checkbox and two sliders for
 * amount and midpoint (the Area slider). CapabilityData sets the slider ranges. AdjustParam loads
 * values, enables the controls whose fields are present, and disables the panel when none are.
 * m_bLogicEvent keeps slider changes made by AdjustParam from forcing the switch on, while a user
 * slider move with the switch off turns it on. The same tooltip text is shared by all three
 * controls and is released when the handle is destroyed.
 */
namespace LanveNor.Ui.Forms
{
    using System;
    using System.ComponentModel;
    using System.Windows.Forms;

    using LanveNor.Common;
    using LanveNor.Manager.ImageProcessingManager;
    using LanveNor.Manager.PreferenceManager;
    using LanveNor.Ui.AdustPalette;
    using LanveNor.Ui.Control;
    using LanveNor.Ui.UiParts;
    using LanveNor.Ui.Utilities;

    /// <summary>
    ///     モノクロパレットパネル 周辺減光
    /// </summary>
    public class MonoVignettingEffectPanel : CtmPalettePanel
    {
        /// <summary> ツールチップ </summary>
        private LanveNor.UiParts.CtmToolTip toolTip;
        /// <summary>
        /// Written by batchSetting; nothing else in this class reads it.
        /// </summary>
        public bool m_batchSetting = false;

        /// <summary> 調整パラメータの論理的な更新の抑止フラグ </summary>
        private bool m_bLogicEvent = false;

        /// <summary> コントロールID. </summary>
        private EAdjustmentParameters m_Id;

        /// <summary>Required designer variable.</summary>
        private IContainer components = null;

        /// <summary>
        /// Amount slider, filled from the srVignettingEffectAmount capability and parameter fields.
        /// </summary>
        private CtmAdjustSlider ctmAdjSliderVignettingEffectAmount;

        /// <summary>
        /// Area slider; its range and value come from the srVignettingEffectMidpoint fields.
        /// </summary>
        private CtmAdjustSlider ctmAdjSliderVignettingEffectArea;

        /// <summary> チェックボックス </summary>
        private CtmCheckBox ckbShadeff;

        /// <summary>
        /// Stores the flag, passes it to the inherited setting member, then calls the empty
        /// reFormat.
        /// </summary>
        public bool batchSetting
        {
            set
            {
                this.m_batchSetting = value;
                this.setting = value;
                this.reFormat();
            }
        }

        /// <summary>
        /// Has no body here; called from batchSetting.
        /// </summary>
        public void reFormat()
        {
        }

        /// <summary>
        ///     コントロールIDを取得/設定する. </summary>
        /// <value>
        ///     コントロールID<see cref="EAdjustmentParameters" />が入る.</value>
        public EAdjustmentParameters Id
        {
            get
            {
                return this.m_Id;
            }

            set
            {
                this.m_Id = value;
            }
        }

        /// <summary>
        ///     Machine Capabilityを設定する</summary>
        /// <value>
        ///     <see cref="ClassDllCapabilityData" />が入る.</value>
        public override ClassDllCapabilityData CapabilityData
        {
            // Copies the max, min and step numerators into both sliders. An exception is swallowed
            // and leaves any assignments already made in place.
            set
            {
                try
                {
                    // 周辺光
                    this.ctmAdjSliderVignettingEffectAmount.ctmMultiSlider.SliderMax = value.srVignettingEffectAmountMax.slNum;
                    this.ctmAdjSliderVignettingEffectAmount.ctmMultiSlider.SliderMin = value.srVignettingEffectAmountMin.slNum;
                    this.ctmAdjSliderVignettingEffectAmount.ctmMultiSlider.SliderStep = value.srVignettingEffectAmountStep.slNum;

                    this.ctmAdjSliderVignettingEffectArea.ctmMultiSlider.SliderMax = value.srVignettingEffectMidpointMax.slNum;
                    this.ctmAdjSliderVignettingEffectArea.ctmMultiSlider.SliderMin = value.srVignettingEffectMidpointMin.slNum;
                    this.ctmAdjSliderVignettingEffectArea.ctmMultiSlider.SliderStep = value.srVignettingEffectMidpointStep.slNum;

                    // Redraws the palette after the range change.
                    this.paletteViewChange();
                }
                catch (Exception)
                {
                    // 処理をスキップする
                }
            }
        }

        /// <summary>
        ///     調整パラメータを設定する</summary>
        /// <value>
        ///     <see cref="ClassAdjustmentParameters" />が入る.</value>
        public override ClassAdjustmentParameters AdjustParam
        {
            // m_bLogicEvent is raised for the whole load and lowered on both the normal and the
            // exception path, so user slider events resume either way.
            set
            {
                try
                {
                    // パラメータの更新毎にコントロールに変更があることをフラグに設定する
                    this.m_bLogicEvent = true;

                    // 設定項目がない場合は、パレットを非表示にする
                    bool bExistVisible = false;

                    // スイッチ系
                    if (this.ckbShadeff.Enabled = SetAdjustmentParameters.IsFieldPresentsOrg(value, EAdjustmentParameters.E_FID_bVignettingEffectSwitch))
                    {
                        // The checkbox was enabled by the condition above, which is true only when
                        // the switch field is present in value.
                        this.ckbShadeff.Checked = value.bVignettingEffectSwitch;

                        // Must precede changeVignettingEffectSwitch so the report carries the
                        // switch's Id.
                        this.Id = EAdjustmentParameters.E_FID_bVignettingEffectSwitch;

                        // Reports the switch under the Id set just above.
                        this.changeVignettingEffectSwitch();

                        // Any single present field keeps the panel enabled.
                        bExistVisible = true;
                    }

                    // スライダー系
                    if (this.ctmAdjSliderVignettingEffectAmount.Enabled = SetAdjustmentParameters.IsFieldPresentsOrg(value, EAdjustmentParameters.E_FID_srVignettingEffectAmount))
                    {
                        // 分母を更新する
                        this.ctmAdjSliderVignettingEffectAmount.Den = value.srVignettingEffectAmount.slDen;

                        // 値数
                        if (this.ctmAdjSliderVignettingEffectAmount.ctmMultiSlider.SliderValue != value.srVignettingEffectAmount.slNum)
                        {
                            // Unlike the film grain panel, there is no comparison with SliderMin:
                            // the numerator is passed to the slider as given.
                            this.ctmAdjSliderVignettingEffectAmount.ctmMultiSlider.SliderValue = value.srVignettingEffectAmount.slNum;
                        }

                        // Tags the slider with the parameter it edits.
                        this.ctmAdjSliderVignettingEffectAmount.Id = EAdjustmentParameters.E_FID_srVignettingEffectAmount;
                        bExistVisible = true;
                    }

                    if (this.ctmAdjSliderVignettingEffectArea.Enabled = SetAdjustmentParameters.IsFieldPresentsOrg(value, EAdjustmentParameters.E_FID_srVignettingEffectMidpoint))
                    {
                        // 分母を更新する
                        this.ctmAdjSliderVignettingEffectArea.Den = value.srVignettingEffectMidpoint.slDen;

                        // 値数
                        if (this.ctmAdjSliderVignettingEffectArea.ctmMultiSlider.SliderValue != value.srVignettingEffectMidpoint.slNum)
                        {
                            // Written only when it differs from the current slider value.
                            this.ctmAdjSliderVignettingEffectArea.ctmMultiSlider.SliderValue = value.srVignettingEffectMidpoint.slNum;
                        }

                        this.ctmAdjSliderVignettingEffectArea.Id = EAdjustmentParameters.E_FID_srVignettingEffectMidpoint;
                        bExistVisible = true;
                    }

                    // The panel is disabled when the switch and both sliders are all absent.
                    if (!bExistVisible)
                    {
                        this.Enabled = false;
                    }
                    else
                    {
                        this.Enabled = true;
                    }

                    // Redraws for the new enabled states, then repaints.
                    this.paletteViewChange();
                    this.Invalidate();

                    // イベント設定終了
                    this.m_bLogicEvent = false;
                }
                catch (Exception)
                {
                    // 処理をスキップする
                    this.m_bLogicEvent = false;
                }
            }
        }

        /// <summary>
        ///     モノクロパレット パネルのコンストラクタ</summary>
        public MonoVignettingEffectPanel()
        {
            // COM デザイナ サポートにこの呼び出しが必要です。
            this.InitializeComponent();

            // パレット設定
            this.ckbShadeff.CheckedChanged += new CtmCheckBox.CheckBoxEventHandler(this.ckbShadeff_CheckedChanged);
            // Runs before AdjustParam has set Id, so any report made here uses the enum's default
            // value.
            this.changeVignettingEffectSwitch();

            // 各スライダーの値の変更イベントの設定
            this.ctmAdjSliderVignettingEffectAmount.ctmMultiSlider.ctmSlider.ValueChanged += new EventHandler(this.ctmSlider_ValueChanged);
            this.ctmAdjSliderVignettingEffectArea.ctmMultiSlider.ctmSlider.ValueChanged += new EventHandler(this.ctmSlider_ValueChanged);
            // Tooltips are created after InitializeComponent, because they attach to the controls
            // it builds.
            this.InitToolTips();
            // Ties the tooltip's lifetime to the window handle rather than to Dispose.
            this.HandleDestroyed += new EventHandler(this.MonoVignettingEffectPanel_HandleDestroyed);
        }

        public void InitToolTips()
        {
            this.toolTip = new LanveNor.UiParts.CtmToolTip();
            // Looks up one string-table entry and shows the same text on both sliders and the
            // checkbox.
            string tootip = Utility.getStringTxt(StringTextEnums.E_STR_ADJ_TT_LT008.ToString()).Text;
            this.toolTip.SetToolTip(this.ctmAdjSliderVignettingEffectAmount, tootip);
            this.toolTip.SetToolTip(this.ctmAdjSliderVignettingEffectArea, tootip);
            this.toolTip.SetToolTip(this.ckbShadeff, tootip);
        }

        /// <summary>
        /// Disposes the tooltip and clears the reference, so a second call finds null and skips it.
        /// </summary>
        private void MonoVignettingEffectPanel_HandleDestroyed(object sender, EventArgs e)
        {
            this.toolTip?.Dispose();
            this.toolTip = null;
            // Unsubscribes itself; delegate equality makes this new handler match the one added in
            // the constructor.
            this.HandleDestroyed -= new EventHandler(MonoVignettingEffectPanel_HandleDestroyed);
        }

        /// <summary>
        ///     CtmCheckBoxの値を変更したイベントを処理する</summary>
        /// <param name="sender">this.メンバ参照が入る</param>
        /// <param name="e">EventArgsが入る</param>
        /// <remarks>
        /// 調整値が0の状態でスライダーを操作すると、調整値が反映されないため<br/>
        /// チェックボックスをONに変更する。
        /// </remarks>
        private void ctmSlider_ValueChanged(object sender, EventArgs e)
        {
            // 未チェック、論理起因の値変更ではない
            if (!this.ckbShadeff.Checked && !this.m_bLogicEvent)
            {
                // Reached only for user moves, since AdjustParam holds m_bLogicEvent true. The
                // switch is forced on and reported, so the slider value takes effect.
                this.ckbShadeff.Checked = true;
                this.changeVignettingEffectSwitch();
            }
        }

        /// <summary>
        ///     CtmCheckBoxの値を変更したイベントを処理する</summary>
        /// <param name="sender">this.メンバ参照が入る</param>
        /// <param name="e">EventArgsが入る</param>
        private void ckbShadeff_CheckedChanged(object sender, CtmCheckBox.CheckBoxEventArgs e)
        {
            // Every checkbox change is forwarded as a switch report.
            this.changeVignettingEffectSwitch();
        }

        /// <summary>
        ///     周辺減光スイッチの値が変更になってときの処理を行う</summary>
        private void changeVignettingEffectSwitch()
        {
            // CbPaletteParam wins over CbPaletteParamBatch. With neither set, the panel is only
            // repainted.
            if (this.CbPaletteParam != null)
            {
                // コントロールパラメータを渡す
                AdjustChangeParam _Param = new AdjustChangeParam();
                _Param.bValue = this.ckbShadeff.Checked;

                this.CbPaletteParam(this.Id, _Param);

                // リソースを解放する
                _Param.Dispose();
            }
            else if (this.CbPaletteParamBatch != null)
            {
                // コントロールパラメータを渡す
                AdjustChangeParam _Param = new AdjustChangeParam();
                _Param.bValue = this.ckbShadeff.Checked;

                // The batch callback receives the same Id and checked state. The parameter object
                // is disposed right after it returns.
                this.CbPaletteParamBatch(this.Id, _Param);

                // リソースを解放する
                _Param.Dispose();
            }

            this.Invalidate();
        }

        #region コンポーネント デザイナで生成されたコード

        /// <summary>
        ///     使用中のリソースをすべてクリーンアップします。</summary>
        /// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
        protected override void Dispose(bool disposing)
        {
            // Disposes the designer container only on an explicit dispose.
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }

            // スライドバーのイベント解除
            this.ctmAdjSliderVignettingEffectAmount.ctmMultiSlider.ctmSlider.ValueChanged -= new EventHandler(this.ctmSlider_ValueChanged);
            // Both slider handlers are removed on every Dispose call, whatever the value of
            // disposing.
            this.ctmAdjSliderVignettingEffectArea.ctmMultiSlider.ctmSlider.ValueChanged -= new EventHandler(this.ctmSlider_ValueChanged);

            base.Dispose(disposing);
        }

        /// <summary>
        ///     デザイナ サポートに必要なメソッドです。
        ///     このメソッドの内容をコード エディタで変更しないでください。</summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MonoVignettingEffectPanel));
            this.ctmAdjSliderVignettingEffectAmount = new LanveNor.Ui.UiParts.CtmAdjustSlider();
            this.ctmAdjSliderVignettingEffectArea = new LanveNor.Ui.UiParts.CtmAdjustSlider();
            this.ckbShadeff = new LanveNor.Ui.Control.CtmCheckBox();
            this.SuspendLayout();
            // 
            // BtnPaletteOpen
            // 
            this.BtnPaletteOpen.FlatAppearance.BorderSize = 0;
            this.BtnPaletteOpen.FlatAppearance.CheckedBackColor = global::System.Drawing.Color.Transparent;
            this.BtnPaletteOpen.FlatAppearance.MouseDownBackColor = global::System.Drawing.Color.Transparent;
            this.BtnPaletteOpen.FlatAppearance.MouseOverBackColor = global::System.Drawing.Color.Transparent;
            this.BtnPaletteOpen.Image = ((global::System.Drawing.Image)(resources.GetObject("BtnPaletteOpen.Image")));
            // 
            // LblPaletteTilete
            // 
            this.LblPaletteTilete.TabIndex = 1;
            this.LblPaletteTilete.Text = "E_STR_ADJ_SHADEFF_TITLE";
            // 
            // ctmAdjSliderVignettingEffectAmount
            // 
            this.ctmAdjSliderVignettingEffectAmount.AutoSize = true;
            this.ctmAdjSliderVignettingEffectAmount.BackColor = global::System.Drawing.Color.Transparent;
            this.ctmAdjSliderVignettingEffectAmount.CbPaletteParam = null;
            this.ctmAdjSliderVignettingEffectAmount.CbPaletteParamBatch = null;
            this.ctmAdjSliderVignettingEffectAmount.Den = 0;
            this.ctmAdjSliderVignettingEffectAmount.Id = LanveNor.Common.EAdjustmentParameters.E_FID_usWidth;
            this.ctmAdjSliderVignettingEffectAmount.Location = new System.Drawing.Point(17, 81);
            this.ctmAdjSliderVignettingEffectAmount.Name = "ctmAdjSliderVignettingEffectAmount";
            this.ctmAdjSliderVignettingEffectAmount.Size = new System.Drawing.Size(212, 47);
            this.ctmAdjSliderVignettingEffectAmount.TabIndex = 4;
            this.ctmAdjSliderVignettingEffectAmount.Text = "E_STR_ADJ_SHADEFF_AMOUNT";
            // 
            // ctmAdjSliderVignettingEffectArea
            // 
            this.ctmAdjSliderVignettingEffectArea.AutoSize = true;
            this.ctmAdjSliderVignettingEffectArea.BackColor = global::System.Drawing.Color.Transparent;
            this.ctmAdjSliderVignettingEffectArea.CbPaletteParam = null;
            this.ctmAdjSliderVignettingEffectArea.CbPaletteParamBatch = null;
            this.ctmAdjSliderVignettingEffectArea.Den = 0;
            this.ctmAdjSliderVignettingEffectArea.Id = LanveNor.Common.EAdjustmentParameters.E_FID_usWidth;
            this.ctmAdjSliderVignettingEffectArea.Location = new System.Drawing.Point(17, 45);
            this.ctmAdjSliderVignettingEffectArea.Name = "ctmAdjSliderVignettingEffectArea";
            this.ctmAdjSliderVignettingEffectArea.Size = new System.Drawing.Size(212, 37);
            this.ctmAdjSliderVignettingEffectArea.TabIndex = 3;
            this.ctmAdjSliderVignettingEffectArea.Text = "E_STR_ADJ_SHADEFF_AREA";
            // 
            // ckbShadeff
            // 
            this.ckbShadeff.AutoSize = true;
            this.ckbShadeff.BackColor = global::System.Drawing.Color.Transparent;
            this.ckbShadeff.Checked = false;
            this.ckbShadeff.ForeColor = global::System.Drawing.Color.WhiteSmoke;
            this.ckbShadeff.Image = ((global::System.Drawing.Image)(resources.GetObject("ckbShadeff.Image")));
            this.ckbShadeff.Location = new System.Drawing.Point(21, 29);
            this.ckbShadeff.Name = "ckbShadeff";
            this.ckbShadeff.Size = new System.Drawing.Size(157, 17);
            this.ckbShadeff.TabIndex = 2;
            this.ckbShadeff.Text = "E_STR_ADJ_SHADEFF_SWITCH";
            // 
            // MonoVignettingEffectPanel
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackgroundImage = ((global::System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.Controls.Add(this.ckbShadeff);
            this.Controls.Add(this.ctmAdjSliderVignettingEffectArea);
            this.Controls.Add(this.ctmAdjSliderVignettingEffectAmount);
            this.eProcessMode = LanveNor.Ui.AdustPalette.EPaletteProcessMode.E_PROCESS_MODE_MONO;
            this.Name = "MonoVignettingEffectPanel";
            this.Size = new System.Drawing.Size(236, 153);
            this.Controls.SetChildIndex(this.BtnPaletteOpen, 0);
            this.Controls.SetChildIndex(this.LblPaletteTilete, 0);
            this.Controls.SetChildIndex(this.ctmAdjSliderVignettingEffectAmount, 0);
            this.Controls.SetChildIndex(this.ctmAdjSliderVignettingEffectArea, 0);
            this.Controls.SetChildIndex(this.ckbShadeff, 0);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
