/*
 * Color noise-reduction palette with three radio-button groups for color, brightness and banding
 * noise. AdjustParam loads each group's selected item number when its field is flagged present in
 * the original parameters. The color and brightness groups are also gated by checkIsoSpeed with
 * the batch flag; when that check fails, a present flag on the field is reset. The getters return
 * the current selections, CapabilityData ignores its value, and Shift+Tab on the open button moves
 * focus back to Palette2's tail control.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using LanveNor.Common;
using LanveNor.Ui.AdustPalette;

namespace LanveNor.Ui.Forms
{
    public class NoiseReductPanel : NoiseReductPanelBase
    {
        /// <summary>
        /// Read by AdjustParam as the argument to checkIsoSpeed, so batchSetting has to be set
        /// before AdjustParam for the batch case to apply.
        /// </summary>
        public bool m_batchSetting;
        /// <summary>
        /// 「色ノイズ低減」パレット処理このパネルの表示
        /// 関連をもつコントロールは不要
        /// </summary>
        public NoiseReductPanel()
        {
            InitializeComponent();
            // TabShiftKeyDownEvent is routed to TabKeyDown, which acts only when Shift is held.
            this.BtnPaletteOpen.TabShiftKeyDownEvent += new EventHandler(this.TabKeyDown);
        }

        /// <summary>
        /// SHIFT+TABイベント
        /// ・Paletteを切り替える
        /// ・ボタンにTABで戻った時の特別処理をフラグでいっておく
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TabKeyDown(object sender, EventArgs e)
        {
            //SHIFT+TABの場合
            if (System.Windows.Forms.Control.ModifierKeys == Keys.Shift)
            {
                // ModifierKeys must equal Shift alone, so Ctrl+Shift+Tab does nothing here. Focus
                // goes back to Palette2's tail control, and TabKeyFlag marks the button for the
                // later return by Tab.
                PaletteParam.Palette2.TailControl.Focus();
                this.BtnPaletteOpen.TabKeyFlag = true;// TABでこのボタンにフォーカスを戻したときの特別処理
            }
        }

        /// <summary>
        /// バッチ処理設定切替
        /// </summary>
        public bool batchSetting
        {
            set
            {
                this.m_batchSetting = value;
                this.setting = value;
                // Any assignment, true or false, runs reFormat, which hides the text of all three
                // groups.
                this.reFormat();
            }
        }

        /// <summary>
        /// バッチ処理設定切替
        /// </summary>
        public void reFormat()
        {
            this.rdbtnColorNoise.ShowString = false;
            this.rdbtnBrightnessNoise.ShowString = false;
            this.rdbtnBandingNoise.ShowString = false;
        }

        /// <summary>
        /// 初期化
        /// 必要プロパティ CapabilityData
        /// </summary>
        public override LanveNor.Manager.ImageProcessingManager.ClassDllCapabilityData CapabilityData
        {
            // This panel takes nothing from capability data.
            set
            {
            }
        }

        /// <summary>
        /// 画像見直し時の画像補正値状態
        /// 必要プロパティ AdjustParam
        /// </summary>
        /// <returns>表示可能項目数</returns>
        public override LanveNor.Manager.ImageProcessingManager.ClassAdjustmentParameters AdjustParam
        {
            set
            {
                try
                {
                    Boolean anyItem = false;

                    if (Manager.ImageProcessingManager.SetAdjustmentParameters.IsFieldPresentsOrg(value, EAdjustmentParameters.E_FID_srChromaNoiseColor))
                    {
                        // Enabled takes the checkIsoSpeed result. When it fails, the selection is
                        // not loaded and, if the field is currently flagged present,
                        // ReSetFieldPresents clears that flag. The field still counts toward
                        // anyItem and its Id is still set.
                        if (this.rdbtnColorNoise.Enabled = this.checkIsoSpeed(value, this.m_batchSetting))
                        {
                            this.rdbtnColorNoise.iSelectItemNo = value.srChromaNoiseColor.slNum;
                        }
                        else if (Manager.ImageProcessingManager.SetAdjustmentParameters.IsFieldPresents(value, EAdjustmentParameters.E_FID_srChromaNoiseColor))
                        {
                            Manager.ImageProcessingManager.SetAdjustmentParameters.ReSetFieldPresents(value, EAdjustmentParameters.E_FID_srChromaNoiseColor);
                        }
                        this.rdbtnColorNoise.Id = EAdjustmentParameters.E_FID_srChromaNoiseColor;
                        anyItem = true;
                    }

                    if (Manager.ImageProcessingManager.SetAdjustmentParameters.IsFieldPresentsOrg(value, EAdjustmentParameters.E_FID_srLumaNoiseColor))
                    {
                        if (this.rdbtnBrightnessNoise.Enabled = this.checkIsoSpeed(value, this.m_batchSetting))
                        {
                            this.rdbtnBrightnessNoise.iSelectItemNo = value.srLumaNoiseColor.slNum;
                        }
                        else if (Manager.ImageProcessingManager.SetAdjustmentParameters.IsFieldPresents(value, EAdjustmentParameters.E_FID_srLumaNoiseColor))
                        {
                            Manager.ImageProcessingManager.SetAdjustmentParameters.ReSetFieldPresents(value, EAdjustmentParameters.E_FID_srLumaNoiseColor);
                        }
                        
                        this.rdbtnBrightnessNoise.Id = EAdjustmentParameters.E_FID_srLumaNoiseColor;
                        anyItem = true;
                    }

                    // Banding noise has no ISO check: Enabled simply follows the field's presence.
                    if (this.rdbtnBandingNoise.Enabled = Manager.ImageProcessingManager.SetAdjustmentParameters.IsFieldPresentsOrg(value, EAdjustmentParameters.E_FID_srBandingNoiseColor))
                    {
                        this.rdbtnBandingNoise.iSelectItemNo = value.srBandingNoiseColor.slNum;
                        this.rdbtnBandingNoise.Id = EAdjustmentParameters.E_FID_srBandingNoiseColor;
                        anyItem = true;
                    }

                    // The panel is enabled when at least one of the three fields is present, even
                    // if that group was disabled by the ISO check.
                    if (anyItem == false)
                    {
                        this.Enabled = false;
                    }
                    else
                    {
                        this.Enabled = true;
                    }

                    paletteViewChange();
                    // Refresh repaints at once rather than waiting for the next paint cycle.
                    this.Refresh();
                }
                catch (Exception ex)
                {
                    ;
                }
            }
        }

        /// <summary>
        /// Returns the color-noise group's current item number as is, whatever its Enabled state;
        /// the two getters below do the same for brightness and banding.
        /// </summary>
        public int getChromaNoiseColor()
        {
            return rdbtnColorNoise.iSelectItemNo;
        }

        public int getLumaNoiseColor()
        {
            return rdbtnBrightnessNoise.iSelectItemNo;
        }

        public int getBandingNoiseColor()
        {
            return rdbtnBandingNoise.iSelectItemNo;
        }

        #region designer

        /// <summary>
        /// 必要なデザイナ変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// 使用されているリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースを破棄する場合は true を指定し、その他の場合は false を指定します。</param>
        /// /// <remarks>追加情報 : フォーム デザイナで作成したコンポーネントと使用されているリソースのクリーン アップ処理です。</remarks>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary> 
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NoiseReductPanel));
            this.SuspendLayout();
            // 
            // rdbtnColorNoise
            // 
            this.rdbtnColorNoise.Location = new System.Drawing.Point(12, 24);
            this.rdbtnColorNoise.Size = new System.Drawing.Size(222, 35);
            // 
            // rdbtnBrightnessNoise
            // 
            this.rdbtnBrightnessNoise.Location = new System.Drawing.Point(12, 59);
            this.rdbtnBrightnessNoise.Size = new System.Drawing.Size(222, 35);
            // 
            // rdbtnBandingNoise 
            // 
            this.rdbtnBandingNoise.Location = new System.Drawing.Point(12, 94);
            this.rdbtnBandingNoise.Size = new System.Drawing.Size(222, 40);
            // 
            // BtnPaletteOpen
            // 
            this.BtnPaletteOpen.FlatAppearance.BorderSize = 0;
            this.BtnPaletteOpen.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.BtnPaletteOpen.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.BtnPaletteOpen.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.BtnPaletteOpen.Image = ((System.Drawing.Image)(resources.GetObject("BtnPaletteOpen.Image")));
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.eProcessMode = LanveNor.Ui.AdustPalette.EPaletteProcessMode.E_PROCESS_MODE_COLOR;
            this.Name = "NoiseReductPanel";
            this.Size = new System.Drawing.Size(236, 167);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion designer
    }
}
