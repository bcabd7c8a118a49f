/*
 * Film grain palette panel for monochrome processing, with an on/off checkbox and two sliders for
 * grain size and roughness. CapabilityData sets the slider ranges from the machine capability.
 * AdjustParam loads a parameter set into the controls, enables only the fields present in it, and
 * disables the whole panel when none are present. While AdjustParam runs, m_bLogicEvent is true,
 * so slider moves made by code do not switch grain on; a user slider move while unchecked does.
 * Switch changes go to CbPaletteParam, or to CbPaletteParamBatch when the first is null, tagged
 * with the current Id.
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
    ///     モノクロパレットパネル フィルムグレイン
    /// </summary>
    public class MonoFilmGrainPanel : CtmPalettePanel
    {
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
        /// Roughness slider: its max, min and step come from CapabilityData, and its denominator,
        /// value and Id come from AdjustParam.
        /// </summary>
        private CtmAdjustSlider ctmAdjSliderRoughness;

        /// <summary>
        /// Size slider, filled the same way as the roughness slider from the srFilmGrainSize
        /// fields.
        /// </summary>
        private CtmAdjustSlider ctmAdjSliderSize;

        /// <summary> チェックボックス </summary>
        private CtmCheckBox ckbFlmGrn;

        /// <summary>
        /// Write-only: stores the flag, passes it to the inherited setting member, then calls
        /// reFormat, which is empty in this panel.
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
        /// Has no body here; batchSetting calls it after every change of the batch flag.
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
            // Copies the numerators of the capability max, min and step into each slider. If an
            // assignment throws, the exception is swallowed: earlier assignments keep their new
            // values and the rest keep the old ones.
            set
            {
                try
                {
                    // フィルムグレイン調整
                    ctmAdjSliderSize.ctmMultiSlider.SliderMax = value.srFilmGrainSizeMax.slNum;
                    ctmAdjSliderSize.ctmMultiSlider.SliderMin = value.srFilmGrainSizeMin.slNum;
                    ctmAdjSliderSize.ctmMultiSlider.SliderStep = value.srFilmGrainSizeStep.slNum;

                    ctmAdjSliderRoughness.ctmMultiSlider.SliderMax = value.srFilmGrainRoughnessMax.slNum;
                    ctmAdjSliderRoughness.ctmMultiSlider.SliderMin = value.srFilmGrainRoughnessMin.slNum;
                    ctmAdjSliderRoughness.ctmMultiSlider.SliderStep = value.srFilmGrainRoughnessStep.slNum;

                    // Redraws the palette once the new ranges are in place.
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
            // Order matters: m_bLogicEvent is raised first, so slider values set below do not trip
            // ctmSlider_ValueChanged into turning grain on. It is lowered at the end, and also in
            // the catch, so a failed load never leaves user slider events suppressed.
            set
            {
                try
                {
                    // パラメータの更新毎にコントロールに変更があることをフラグに設定する
                    this.m_bLogicEvent = true;

                    // 設定項目がない場合は、パレットを非表示にする
                    bool bExistVisible = false;

                    // スイッチ系
                    if (this.ckbFlmGrn.Enabled = SetAdjustmentParameters.IsFieldPresentsOrg(value, EAdjustmentParameters.E_FID_bFilmGrainSwitch))
                    {
                        // The checkbox is enabled by the assignment in the if condition above,
                        // which is true only when the switch field is present in value. Only then
                        // is the stored switch state copied in.
                        this.ckbFlmGrn.Checked = value.bFilmGrainSwitch;

                        // Set before changeFilmGrainSwitch so the report goes out under the
                        // switch's Id. Until a parameter set with this field arrives, Id holds the
                        // enum's default value.
                        this.Id = EAdjustmentParameters.E_FID_bFilmGrainSwitch;

                        // Reports the switch through the callback under the Id set just above.
                        this.changeFilmGrainSwitch();

                        // Any one present field is enough to keep the panel enabled.
                        bExistVisible = true;
                    }

                    // スライダー系
                    if (this.ctmAdjSliderSize.Enabled = SetAdjustmentParameters.IsFieldPresentsOrg(value, EAdjustmentParameters.E_FID_srFilmGrainSize))
                    {
                        // 分母を更新する
                        this.ctmAdjSliderSize.Den = value.srFilmGrainSize.slDen;

                        // 値数
                        if (this.ctmAdjSliderSize.ctmMultiSlider.SliderMin > value.srFilmGrainSize.slNum)
                        {
                            // A numerator below the slider minimum is replaced with 1, written
                            // back into the passed parameter object. For example, with SliderMin 1
                            // and slNum 0, the slider and the caller's object both get 1.
                            value.srFilmGrainSize.slNum = 1;
                        }

                        // SliderValue is written only when it differs from the incoming numerator.
                        if (this.ctmAdjSliderSize.ctmMultiSlider.SliderValue != value.srFilmGrainSize.slNum)
                        {
                            this.ctmAdjSliderSize.ctmMultiSlider.SliderValue = value.srFilmGrainSize.slNum;
                        }

                        // Tags the slider with the parameter it edits.
                        this.ctmAdjSliderSize.Id = EAdjustmentParameters.E_FID_srFilmGrainSize;
                        bExistVisible = true;
                    }

                    if (this.ctmAdjSliderRoughness.Enabled = SetAdjustmentParameters.IsFieldPresentsOrg(value, EAdjustmentParameters.E_FID_srFilmGrainRoughness))
                    {
                        // 分母を更新する
                        this.ctmAdjSliderRoughness.Den = value.srFilmGrainRoughness.slDen;

                        // 値数
                        if (this.ctmAdjSliderRoughness.ctmMultiSlider.SliderMin > value.srFilmGrainRoughness.slNum)
                        {
                            // Same lower-bound rule as for size: a roughness numerator under
                            // SliderMin becomes 1 in the passed object.
                            value.srFilmGrainRoughness.slNum = 1;
                        }

                        if (this.ctmAdjSliderRoughness.ctmMultiSlider.SliderValue != value.srFilmGrainRoughness.slNum)
                        {
                            this.ctmAdjSliderRoughness.ctmMultiSlider.SliderValue = value.srFilmGrainRoughness.slNum;
                        }

                        this.ctmAdjSliderRoughness.Id = EAdjustmentParameters.E_FID_srFilmGrainRoughness;
                        bExistVisible = true;
                    }

                    // When the switch and both sliders are all absent, the panel stays visible but
                    // is disabled.
                    if (!bExistVisible)
                    {
                        this.Enabled = false;
                    }
                    else
                    {
                        this.Enabled = true;
                    }

                    // Redraws the palette for the new enabled states, then repaints.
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
        public MonoFilmGrainPanel()
        {
            // COM デザイナ サポートにこの呼び出しが必要です。
            this.InitializeComponent();

            // パレット設定
            this.ckbFlmGrn.CheckedChanged += new CtmCheckBox.CheckBoxEventHandler(this.ckbFlmGrn_CheckedChanged);
            // Runs before any AdjustParam call, so if a callback is already attached it reports
            // the initial unchecked state under the default Id.
            this.changeFilmGrainSwitch();

            // 各スライダーの値の変更イベントの設定
            this.ctmAdjSliderSize.ctmMultiSlider.ctmSlider.ValueChanged += new EventHandler(this.ctmSlider_ValueChanged);
            this.ctmAdjSliderRoughness.ctmMultiSlider.ctmSlider.ValueChanged += new EventHandler(this.ctmSlider_ValueChanged);
            // Hooks the open button's Shift+Tab event so reverse tabbing can leave this panel.
            this.BtnPaletteOpen.TabShiftKeyDownEvent += this.TabKeyDownEvent;
        }

        /// <summary>
        ///     [Shift] + [Tab]キー押下処理</summary>
        private void TabKeyDownEvent(object sender, EventArgs e)
        {
            // Acts only when Shift is the sole modifier held. It moves focus to the tail control
            // of Palette2 and sets TabKeyFlag on the open button.
            if (Control.ModifierKeys == Keys.Shift)
            {
                PaletteParam.Palette2.TailControl.Focus();
                this.BtnPaletteOpen.TabKeyFlag = true;
            }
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
            if (!this.ckbFlmGrn.Checked && !this.m_bLogicEvent)
            {
                // Reached only for user moves: AdjustParam holds m_bLogicEvent true while it sets
                // values. The switch is forced on and reported at once, so the slider change takes
                // effect.
                this.ckbFlmGrn.Checked = true;
                this.changeFilmGrainSwitch();
            }
        }

        /// <summary>
        ///     CtmCheckBoxの値を変更したイベントを処理する</summary>
        /// <param name="sender">this.メンバ参照が入る</param>
        /// <param name="e">EventArgsが入る</param>
        private void ckbFlmGrn_CheckedChanged(object sender, CtmCheckBox.CheckBoxEventArgs e)
        {
            // Every checkbox change, from the user or from code, is reported through
            // changeFilmGrainSwitch.
            this.changeFilmGrainSwitch();
        }

        /// <summary>
        ///     フィルムグレインスイッチの値が変更になってときの処理を行う</summary>
        private void changeFilmGrainSwitch()
        {
            // CbPaletteParam takes priority. CbPaletteParamBatch is used only when the first is
            // null. With neither set, nothing is reported and the panel is only repainted.
            if (this.CbPaletteParam != null)
            {
                // コントロールパラメータを渡す
                AdjustChangeParam _Param = new AdjustChangeParam();
                _Param.bValue = this.ckbFlmGrn.Checked;

                // The parameter object is disposed as soon as the callback returns, so the
                // callback must not keep it.
                this.CbPaletteParam(this.Id, _Param);

                // リソースを解放する
                _Param.Dispose();
            }
            else if (this.CbPaletteParamBatch != null)
            {
                // コントロールパラメータを渡す
                AdjustChangeParam _Param = new AdjustChangeParam();
                _Param.bValue = this.ckbFlmGrn.Checked;

                // Same call shape as the non-batch path, with the same Id and checkbox state.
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
            // Disposes the designer container only on an explicit dispose, then lets the base
            // panel clean up.
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        ///     デザイナ サポートに必要なメソッドです。
        ///     このメソッドの内容をコード エディタで変更しないでください。</summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MonoFilmGrainPanel));
            this.ctmAdjSliderRoughness = new LanveNor.Ui.UiParts.CtmAdjustSlider();
            this.ctmAdjSliderSize = new LanveNor.Ui.UiParts.CtmAdjustSlider();
            this.ckbFlmGrn = new LanveNor.Ui.Control.CtmCheckBox();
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
            this.LblPaletteTilete.Text = "E_STR_ADJ_FLMGRN_TITLE";
            // 
            // ctmAdjSliderRoughness
            // 
            this.ctmAdjSliderRoughness.AutoSize = true;
            this.ctmAdjSliderRoughness.BackColor = global::System.Drawing.Color.Transparent;
            this.ctmAdjSliderRoughness.CbPaletteParam = null;
            this.ctmAdjSliderRoughness.CbPaletteParamBatch = null;
            this.ctmAdjSliderRoughness.Den = 0;
            this.ctmAdjSliderRoughness.Id = LanveNor.Common.EAdjustmentParameters.E_FID_usWidth;
            this.ctmAdjSliderRoughness.Location = new System.Drawing.Point(17, 81);
            this.ctmAdjSliderRoughness.Name = "ctmAdjSliderRoughness";
            this.ctmAdjSliderRoughness.Size = new System.Drawing.Size(212, 47);
            this.ctmAdjSliderRoughness.TabIndex = 4;
            this.ctmAdjSliderRoughness.Text = "E_STR_ADJ_FLMGRN_ROUGHNESS";
            // 
            // ctmAdjSliderSize
            // 
            this.ctmAdjSliderSize.AutoSize = true;
            this.ctmAdjSliderSize.BackColor = global::System.Drawing.Color.Transparent;
            this.ctmAdjSliderSize.CbPaletteParam = null;
            this.ctmAdjSliderSize.CbPaletteParamBatch = null;
            this.ctmAdjSliderSize.Den = 0;
            this.ctmAdjSliderSize.Id = LanveNor.Common.EAdjustmentParameters.E_FID_usWidth;
            this.ctmAdjSliderSize.Location = new System.Drawing.Point(17, 45);
            this.ctmAdjSliderSize.Name = "ctmAdjSliderSize";
            this.ctmAdjSliderSize.Size = new System.Drawing.Size(212, 37);
            this.ctmAdjSliderSize.TabIndex = 3;
            this.ctmAdjSliderSize.Text = "E_STR_ADJ_FLMGRN_SIZE";
            // 
            // ckbFlmGrn
            // 
            this.ckbFlmGrn.AutoSize = true;
            this.ckbFlmGrn.BackColor = global::System.Drawing.Color.Transparent;
            this.ckbFlmGrn.Checked = false;
            this.ckbFlmGrn.ForeColor = global::System.Drawing.Color.WhiteSmoke;
            this.ckbFlmGrn.Image = ((global::System.Drawing.Image)(resources.GetObject("ckbFlmGrn.Image")));
            this.ckbFlmGrn.Location = new System.Drawing.Point(21, 29);
            this.ckbFlmGrn.Name = "ckbFlmGrn";
            this.ckbFlmGrn.Size = new System.Drawing.Size(101, 16);
            this.ckbFlmGrn.TabIndex = 2;
            this.ckbFlmGrn.Text = "E_STR_ADJ_FLMGRN_ON";
            // 
            // MonoFilmGrainPanel
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackgroundImage = ((global::System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.Controls.Add(this.ckbFlmGrn);
            this.Controls.Add(this.ctmAdjSliderSize);
            this.Controls.Add(this.ctmAdjSliderRoughness);
            this.eProcessMode = EPaletteProcessMode.E_PROCESS_MODE_MONO;
            this.Name = "MonoFilmGrainPanel";
            this.Size = new System.Drawing.Size(236, 153);
            this.Controls.SetChildIndex(this.BtnPaletteOpen, 0);
            this.Controls.SetChildIndex(this.LblPaletteTilete, 0);
            this.Controls.SetChildIndex(this.ctmAdjSliderRoughness, 0);
            this.Controls.SetChildIndex(this.ctmAdjSliderSize, 0);
            this.Controls.SetChildIndex(this.ckbFlmGrn, 0);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
