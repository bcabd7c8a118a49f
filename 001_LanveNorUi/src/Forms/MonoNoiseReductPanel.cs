/*
 * Noise reduction palette panel for monochrome processing, built on three radio-button groups from
 * NoiseReductPanelBase: color, luminance and banding noise. AdjustParam always disables the color
 * group. It enables the luminance group only when its field is present and checkIsoSpeed accepts
 * the parameters under the current batch flag, and the banding group when its field is present.
 * CapabilityData is ignored, and the two getters read the current selections back.
 */
namespace LanveNor.Ui.Forms
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    using LanveNor.Common;
    using LanveNor.Manager.ImageProcessingManager;
    using LanveNor.Ui.AdustPalette;
    using LanveNor.Ui.Control;
    using LanveNor.Ui.Utilities;

    /// <summary>
    /// モノクロパレットパネル ノイズリダクション ノイズ処理
    /// </summary>
    public class MonoNoiseReductPanel : NoiseReductPanelBase
    {
        /// <summary>
        /// Read by AdjustParam and passed to checkIsoSpeed, so set batchSetting before loading
        /// parameters.
        /// </summary>
        public bool m_batchSetting = false;

        /// <summary>Required designer variable.</summary>
        private IContainer components = null;

        /// <summary>
        /// Stores the flag, passes it to the inherited setting member, and reapplies reFormat.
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
        /// Turns off the label strings of all three radio groups.
        /// </summary>
        public void reFormat()
        {
            // 辞書が異なるので、廃止
            this.rdbtnColorNoise.ShowString = false;
            this.rdbtnBrightnessNoise.ShowString = false;
            this.rdbtnBandingNoise.ShowString = false;
        }

        /// <summary>
        ///     Machine Capabilityを設定する</summary>
        /// <value>
        ///     <see cref="ClassDllCapabilityData" />が入る.</value>
        public override ClassDllCapabilityData CapabilityData
        {
            // Setter does nothing; capability data has no effect on this panel.
            set
            {
                // 廃止
            }
        }

        /// <summary>
        ///     調整パラメータを設定する</summary>
        /// <value>
        ///     <see cref="ClassAdjustmentParameters" />が入る</value>
        public override ClassAdjustmentParameters AdjustParam
        {
            // Any exception is swallowed, leaving whichever control states were already set.
            set
            {
                try
                {
                    // 設定項目がない場合は、パレットを非表示にする
                    bool bExistValue = false;

                    // モノクロでは色残しは滅せをするので効かない
                    this.rdbtnColorNoise.Enabled = false;

                    // ノイズ処理
                    if (SetAdjustmentParameters.IsFieldPresentsOrg(value, EAdjustmentParameters.E_FID_srLumaNoiseMonochrome))
                    {
                        // だめとき、再取得してスライダーを使用不可にする
                        if (this.rdbtnBrightnessNoise.Enabled = this.checkIsoSpeed(value, this.m_batchSetting))
                        {
                            // The assignment in the if condition enables the luminance group only
                            // when checkIsoSpeed passes. In that case the selection is taken from
                            // the luminance numerator; when it fails and the field is flagged
                            // present, that flag is reset in the passed object.
                            this.rdbtnBrightnessNoise.iSelectItemNo = value.srLumaNoiseMonochrome.slNum;
                        }
                        else if (SetAdjustmentParameters.IsFieldPresents(value, EAdjustmentParameters.E_FID_srLumaNoiseMonochrome))
                        {
                            // 使用しない場合は初期化する
                            SetAdjustmentParameters.ReSetFieldPresents(value, EAdjustmentParameters.E_FID_srLumaNoiseMonochrome);
                        }

                        // Runs whether or not the ISO check passed, so a present luminance field
                        // keeps the panel enabled even while its group is disabled.
                        this.rdbtnBrightnessNoise.Id = EAdjustmentParameters.E_FID_srLumaNoiseMonochrome;
                        bExistValue = true;
                    }

                    // 色残し
                    if (this.rdbtnBandingNoise.Enabled = SetAdjustmentParameters.IsFieldPresentsOrg(value, EAdjustmentParameters.E_FID_srBandingNoiseMonochrome))
                    {
                        // 保持しているパラメータで初期化する
                        this.rdbtnBandingNoise.iSelectItemNo = value.srBandingNoiseMonochrome.slNum;
                        // The banding group is enabled exactly when its field is present, and then
                        // takes the stored numerator as its selection.
                        this.rdbtnBandingNoise.Id = EAdjustmentParameters.E_FID_srBandingNoiseMonochrome;
                        bExistValue = true;
                    }

                    // The panel is disabled only when neither the luminance field nor the banding
                    // field is present.
                    if (!bExistValue)
                    {
                        this.Enabled = false;
                    }
                    else
                    {
                        this.Enabled = true;
                    }

                    // Redraws the palette, then repaints.
                    this.paletteViewChange();
                    this.Invalidate();
                }
                catch (Exception)
                {
                    // 処理をスキップする
                }
            }
        }

        /// <summary>
        ///     モノクロパレット パネルのコンストラクタ</summary>
        public MonoNoiseReductPanel()
        {
            // COM デザイナ サポートにこの呼び出しが必要です。
            this.InitializeComponent();
        }

        /// <summary>
        /// パラメータ取得 ノイズ処理
        /// </summary>
        /// <returns>ノイズ処理パラメータ</returns>
        public int getLumaNoiseMonochrome()
        {
            // Returns the luminance selection even when that group is disabled.
            return this.rdbtnBrightnessNoise.iSelectItemNo;
        }

        /// <summary>
        /// パラメータ取得 色残し
        /// </summary>
        /// <returns>色残しパラメータ</returns>
        public int getBandingNoiseColor()
        {
            // Returns the selection of rdbtnBandingNoise.
            return this.rdbtnBandingNoise.iSelectItemNo;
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MonoNoiseReductPanel));
            this.SuspendLayout();
            // 
            // rdbtnColorNoise
            // 
            this.rdbtnColorNoise.Location = new System.Drawing.Point(12, 23);
            this.rdbtnColorNoise.Size = new System.Drawing.Size(222, 35);
            this.rdbtnColorNoise.TabStop = false;
            // 
            // rdbtnBrightnessNoise
            // 
            this.rdbtnBrightnessNoise.Location = new System.Drawing.Point(12, 58);
            this.rdbtnBrightnessNoise.Size = new System.Drawing.Size(222, 35);
            // 
            // rdbtnBandingNoise
            // 
            this.rdbtnBandingNoise.Location = new System.Drawing.Point(12, 93);
            this.rdbtnBandingNoise.Size = new System.Drawing.Size(222, 40);
            // 
            // BtnPaletteOpen
            // 
            this.BtnPaletteOpen.FlatAppearance.BorderSize = 0;
            this.BtnPaletteOpen.FlatAppearance.CheckedBackColor = global::System.Drawing.Color.Transparent;
            this.BtnPaletteOpen.FlatAppearance.MouseDownBackColor = global::System.Drawing.Color.Transparent;
            this.BtnPaletteOpen.FlatAppearance.MouseOverBackColor = global::System.Drawing.Color.Transparent;
            this.BtnPaletteOpen.Image = ((global::System.Drawing.Image)(resources.GetObject("BtnPaletteOpen.Image")));
            // 
            // MonoNoiseReductPanel
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.eProcessMode = LanveNor.Ui.AdustPalette.EPaletteProcessMode.E_PROCESS_MODE_MONO;
            this.Name = "MonoNoiseReductPanel";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
