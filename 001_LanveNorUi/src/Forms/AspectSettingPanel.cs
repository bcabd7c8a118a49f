/*
 * Palette panel that holds a single aspect-ratio combo box, cmbAspectStg. CapabilityData decides
 * whether the combo is visible from usTrimmingMode. AdjustParam acts when the aspect-ratio field
 * is flagged present in the original parameters: it selects the matching item, enables the panel
 * and then refreshes the palette view. setsetOriginalValueAspectRatioEnum hands the initial value
 * to the combo. batchSetting stores the batch flag in both m_batchSetting and the base setting
 * before calling reFormat, which is empty here.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using LanveNor.Common;
using LanveNor.Ui.AdustPalette;
using LanveNor.Ui.Common;
using LanveNor.Ui.Control;

namespace LanveNor.Ui.Forms
{
    /// <summary>
    /// トリミング比率設定パネル
    /// </summary>
    public class AspectSettingPanel : CtmPalettePanel
    {
        /// <summary>
        /// Batch flag written only through batchSetting; nothing in this class reads it back.
        /// </summary>
        public bool m_batchSetting;

        /// <summary>
        /// 初期化
        /// </summary>
        public AspectSettingPanel()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 初期値 ｶﾒﾗ専用情報を設定
        /// </summary>
        /// <param name="preset">UIが表示している初期値</param>
        public void setsetOriginalValueAspectRatioEnum(E_ASPECT_RATIO_SETTING preset)
        {
            // The preset is stored on the combo as OrigAspectRatioEnum; this panel does not read
            // it again.
            this.cmbAspectStg.OrigAspectRatioEnum = preset;
        }

        /// <summary>
        /// バッチ処理設定切替
        /// </summary>
        public bool batchSetting
        {
            set
            {
                this.m_batchSetting = value;
                // Both flags are stored before reFormat runs, so any work there would already see
                // the new value.
                this.setting = value;
                this.reFormat();
            }
        }

        /// <summary>
        /// バッチ処理設定切替
        /// </summary>
        public void reFormat()
        {
        }

        /// <summary>
        /// 初期化
        /// 必要プロパティ CapabilityData
        /// </summary>
        public override LanveNor.Manager.ImageProcessingManager.ClassDllCapabilityData CapabilityData
        {
            set
            {
                try
                {
                    // Zero hides the combo and any larger value shows it; for example
                    // usTrimmingMode 1 makes it visible. The panel's own Enabled state is not
                    // touched here.
                    if (0 < value.usTrimmingMode)
                    {
                        this.cmbAspectStg.Visible = true;
                    }
                    else
                    {
                        this.cmbAspectStg.Visible = false;
                    }
                }
                catch (Exception ex)
                {
                    ;
                }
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
                    if (Manager.ImageProcessingManager.SetAdjustmentParameters.IsFieldPresentsOrg(value, EAdjustmentParameters.E_FID_eAspectRatio))
                    {
                        cmbAspectStg.Id = EAdjustmentParameters.E_FID_eAspectRatio;
                        // CtmGetSelectItem turns the enum value into a list index; a negative
                        // result means no item matched, and the previous selection is then kept.
                        Int32 setdata = this.cmbAspectStg.CtmGetSelectItem<E_ASPECT_RATIO_SETTING>(value.eAspectRatio);
                        if (0 <= setdata)
                        {
                            this.cmbAspectStg.SelectedIndex = setdata;
                        }
                        // Enabled is only ever set to true here; when the field is absent the
                        // panel keeps whatever Enabled state it had.
                        this.Enabled = true;
                    }

                    // The view refresh and repaint run whether or not the aspect-ratio field was
                    // present.
                    paletteViewChange();
                    this.Invalidate();
                }
                catch (Exception ex)
                {
                    ;
                }
            }
        }

        #region designer

        /// <summary>
        /// 必要なデザイナ変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private LanveNor.Ui.Control.CtmCmbAspectSetting cmbAspectStg;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AspectSettingPanel));
            this.cmbAspectStg = new LanveNor.Ui.Control.CtmCmbAspectSetting();
            this.SuspendLayout();
            // 
            // BtnPaletteOpen
            // 
            this.BtnPaletteOpen.FlatAppearance.BorderSize = 0;
            this.BtnPaletteOpen.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.BtnPaletteOpen.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.BtnPaletteOpen.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.BtnPaletteOpen.Image = ((System.Drawing.Image)(resources.GetObject("BtnPaletteOpen.Image")));
            // 
            // cmbAspectStg
            // 
            this.cmbAspectStg.AllLineDisp = true;
            this.cmbAspectStg.AutoSize = true;
            this.cmbAspectStg.BackColor = System.Drawing.Color.Transparent;
            this.cmbAspectStg.CbPaletteParam = null;
            this.cmbAspectStg.CbPaletteParamBatch = null;
            this.cmbAspectStg.DropDownLines = 1;
            this.cmbAspectStg.eIconSize = LanveNor.Ui.Common.ECharIconSize.E_CHARICON_SIZE_NORMAL;
            this.cmbAspectStg.Font = new System.Drawing.Font("Verdana", 6.75F);
            this.cmbAspectStg.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.cmbAspectStg.IconSizeFix = true;
            this.cmbAspectStg.Id = LanveNor.Common.EAdjustmentParameters.E_FID_eAspectRatio;
            this.cmbAspectStg.InputBaseSize = new System.Drawing.Size(0, 0);
            this.cmbAspectStg.Location = new System.Drawing.Point(10, 33);
            this.cmbAspectStg.Name = "cmbAspectStg";
            this.cmbAspectStg.SelectedIndex = -1;
            this.cmbAspectStg.SelectedItem = null;
            this.cmbAspectStg.SelectedText = "E_STR_ASPECT_3_2";
            this.cmbAspectStg.Size = new System.Drawing.Size(219, 27);
            this.cmbAspectStg.TabIndex = 4;
            this.cmbAspectStg.usCropBottom = ((ushort)(0));
            this.cmbAspectStg.usCropLeft = ((ushort)(0));
            this.cmbAspectStg.usCropRight = ((ushort)(0));
            this.cmbAspectStg.usCropTop = ((ushort)(0));
            // 
            // AspectSettingPanel
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.AutoSize = false;
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.Controls.Add(this.cmbAspectStg);
            this.eProcessMode = LanveNor.Ui.AdustPalette.EPaletteProcessMode.E_PROCESS_MODE_COLOR;
            this.Name = "AspectSettingPanel";
            this.Size = new System.Drawing.Size(239, 69);
            this.Controls.SetChildIndex(this.LblPaletteTilete, 0);
            this.Controls.SetChildIndex(this.BtnPaletteOpen, 0);
            this.Controls.SetChildIndex(this.cmbAspectStg, 0);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion designer

    }
}
