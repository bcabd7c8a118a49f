/*
 * Provides a base noise-reduction palette with three radio-button rows, and the constructor stores
 * the designer-set height in m_HeightMaxSize. checkIsoSpeed lets derived panels decide from the
 * batch flag, the process version and the ISO speed whether the panel should be active.
 */
using System.Drawing;
using System.Windows.Forms;

using LanveNor.Common;
using LanveNor.Main.MainProcess;
using LanveNor.Manager;
using LanveNor.Manager.ImageProcessingManager;

using LanveNor.Ui;
using LanveNor.Ui.AdustPalette;
using LanveNor.Ui.Common;
using LanveNor.Ui.UiParts;
using LanveNor.Ui.Utilities;


namespace LanveNor.Ui.Forms
{
    /// <summary>
    /// NRパレットのベースとなるクラスです。
    /// </summary>
    public class NoiseReductPanelBase : CtmPalettePanel
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public NoiseReductPanelBase()
        {
            // デザイナー生成メソッド //
            InitializeComponent();

            // 合計サイズ格納 //
            m_HeightMaxSize = this.Size.Height;
        }

        /// <summary>
        /// ISOによるノイズレドクションパネルの活性状態を決めます。
        /// </summary>
        /// <param name="param">調整値情報クラス</param>
        /// <param name="bBatch">一括編集ＯＮ／ＯＦＦ</param>
        /// <returns>活性状態true or 非活性状態false</returns>
        protected bool checkIsoSpeed(ClassAdjustmentParameters param, bool bBatch)
        {
            // Batch editing makes the panel active whatever the version or ISO.
            if (bBatch == true)
            {
                return true;
            }
            // Process versions numerically at or below E_PROCESS_1320 apply an ISO threshold, and
            // newer versions are always active.
            if ((ulong)EProcessVersion.E_PROCESS_1320 >= (ulong)param.eProcessVersion)
            {
                // Example: ISO 200 gives false, while ISO 400 or 800 gives true.
                if (400 <= param.ulIsoSpeed)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Public so derived panels can set up and read the three radio rows created in
        /// InitializeComponent.
        /// </summary>
        public CtmHorizon5RadioButton rdbtnColorNoise;
        public CtmHorizon5RadioButton rdbtnBrightnessNoise;
        public CtmHorizon5RadioButton rdbtnBandingNoise;

        /// <summary>
        /// コントロールの使用を完了するクリーンアップをします。
        /// </summary>
        /// <param name="disposing">管理されたリソースを破棄する場合は<c>true</c>。それ以外の場合は<c>false</c>。</param>
        protected override void Dispose(bool disposing)
        {
            // Disposes the designer container first, then the base panel.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NoiseReductPanelBase));
            this.rdbtnColorNoise = new LanveNor.Ui.UiParts.CtmHorizon5RadioButton();
            this.rdbtnBrightnessNoise = new LanveNor.Ui.UiParts.CtmHorizon5RadioButton();
            this.rdbtnBandingNoise = new LanveNor.Ui.UiParts.CtmHorizon5RadioButton();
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
            // 
            // rdbtnColorNoise
            // 
            this.rdbtnColorNoise.AutoSize = true;
            this.rdbtnColorNoise.BackColor = System.Drawing.Color.Transparent;
            this.rdbtnColorNoise.CbPaletteParam = null;
            this.rdbtnColorNoise.CbPaletteParamBatch = null;
            this.rdbtnColorNoise.Id = LanveNor.Common.EAdjustmentParameters.E_FID_usWidth;
            this.rdbtnColorNoise.iSelectItemNo = ((ushort)(65535));
            this.rdbtnColorNoise.Location = new System.Drawing.Point(3, 31);
            this.rdbtnColorNoise.Name = "rdbtnColorNoise";
            this.rdbtnColorNoise.Size = new System.Drawing.Size(222, 56);
            this.rdbtnColorNoise.TabIndex = 2;
            this.rdbtnColorNoise.Text = "E_STR_ADJ_NR_CHROMA";
            // 
            // rdbtnBrightnessNoise
            // 
            this.rdbtnBrightnessNoise.AutoSize = true;
            this.rdbtnBrightnessNoise.BackColor = System.Drawing.Color.Transparent;
            this.rdbtnBrightnessNoise.CbPaletteParam = null;
            this.rdbtnBrightnessNoise.CbPaletteParamBatch = null;
            this.rdbtnBrightnessNoise.Id = LanveNor.Common.EAdjustmentParameters.E_FID_usWidth;
            this.rdbtnBrightnessNoise.iSelectItemNo = ((ushort)(65535));
            this.rdbtnBrightnessNoise.Location = new System.Drawing.Point(4, 75);
            this.rdbtnBrightnessNoise.Name = "rdbtnBrightnessNoise";
            this.rdbtnBrightnessNoise.Size = new System.Drawing.Size(222, 56);
            this.rdbtnBrightnessNoise.TabIndex = 3;
            this.rdbtnBrightnessNoise.Text = "E_STR_ADJ_NR_LUMA";
            // 
            // rdbtnBandingNoise
            // 
            this.rdbtnBandingNoise.AutoSize = true;
            this.rdbtnBandingNoise.BackColor = System.Drawing.Color.Transparent;
            this.rdbtnBandingNoise.CbPaletteParam = null;
            this.rdbtnBandingNoise.CbPaletteParamBatch = null;
            this.rdbtnBandingNoise.Id = LanveNor.Common.EAdjustmentParameters.E_FID_usWidth;
            this.rdbtnBandingNoise.iSelectItemNo = ((ushort)(65535));
            this.rdbtnBandingNoise.Location = new System.Drawing.Point(4, 121);
            this.rdbtnBandingNoise.Name = "rdbtnBandingNoise";
            this.rdbtnBandingNoise.Size = new System.Drawing.Size(222, 56);
            this.rdbtnBandingNoise.TabIndex = 4;
            this.rdbtnBandingNoise.Text = "E_STR_ADJ_NR_PTRN";
            // 
            // NoiseReductPanelBase
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.Controls.Add(this.rdbtnBandingNoise);
            this.Controls.Add(this.rdbtnBrightnessNoise);
            this.Controls.Add(this.rdbtnColorNoise);
            this.Name = "NoiseReductPanelBase";
            this.Size = new System.Drawing.Size(236, 180);
            this.Controls.SetChildIndex(this.LblPaletteTilete, 0);
            this.Controls.SetChildIndex(this.BtnPaletteOpen, 0);
            this.Controls.SetChildIndex(this.rdbtnColorNoise, 0);
            this.Controls.SetChildIndex(this.rdbtnBrightnessNoise, 0);
            this.Controls.SetChildIndex(this.rdbtnBandingNoise, 0);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
