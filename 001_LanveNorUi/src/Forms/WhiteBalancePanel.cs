/*
 * Drives a white-balance palette made of a preset combo box and a Kelvin temperature slider, and
 * enables the slider only while the custom preset is selected. The capability setter loads the
 * slider range and preset list, and the adjustment setter loads the current values. When an image
 * switches to monochrome, the panel stores the combo's selected index for the current review
 * window and forces the preset to unknown. It restores that index when colour returns, but only in
 * custom filter mode. The per-window slot comes from usWindowID, so that ID must be set before the
 * setters run.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using LanveNor.Common;
using LanveNor.Manager;
using LanveNor.Main.MainProcess;
using LanveNor.Ui.AdustPalette;

namespace LanveNor.Ui.Forms
{
    /// <summary>
    /// ホワイトバランスパレット
    /// </summary>
    public class WhiteBalancePanel : CtmPalettePanel
    {

        #region ----- Const Field -----


        #endregion

        #region ----- Data Member Field -----
        /// <summary>
        /// Public flag set through batchSetting; nothing else in this class reads it.
        /// </summary>
        public bool m_batchSetting;
        /// <summary>
        /// Saved combo index per review window, sized in the constructor; -1 means nothing is
        /// saved. A saved value also makes the CapabilityData setter return early.
        /// </summary>
        private int[] nPrevWB;
        /// <summary>
        /// One filter mode shared by every window, but its accessors only work while m_iWindowIdx
        /// is a valid slot.
        /// </summary>
        private EmFilterMode m_eFilterMode;
        private EmFilterMode m_eLastFilterMode;

        /// <summary>
        /// Stays -1 until usWindowID is assigned, and checkIdx rejects it until then.
        /// </summary>
        private int m_iWindowIdx = -1;
        #endregion
        #region ----- Property -----
        /// <summary>
        /// バッチ設定値取得設定
        /// </summary>
        public bool batchSetting
        {
            // Besides its own field, it writes the base class's setting and then calls reFormat.
            set
            {
                m_batchSetting = value;
                // 保持
                setting = value;
                // 再フォーマット
                reFormat();
            }
        }
        public int usWindowID
        {
            // The ID is 1-based, so ID 1 maps to slot 0. ID 0 gives -1, which checkIdx rejects.
            set { m_iWindowIdx = value - 1; }
        }

        private bool checkIdx()
        {
            // Bounds-checks m_iWindowIdx against nPrevWB; every per-window access and both
            // filter-mode accessors depend on it.
            if (0 <= m_iWindowIdx && m_iWindowIdx < nPrevWB.Length)
                return true;
            return false;
        }

        public void clearPrevValue()
        {
            if (checkIdx())
            {

                // Marks the current window as having no saved selection, so the colour branch
                // restores only once.
                nPrevWB[m_iWindowIdx] = -1;
            }
        }

        public EmFilterMode eFilterMode
        {
            set
            {
                // While the window index is invalid, a set is silently dropped and the getter
                // reports NON_MODE.
                if (checkIdx())
                {
                    m_eFilterMode = value;
                }
            }
            get
            {
                if (checkIdx())
                {
                    return m_eFilterMode;
                }
                else
                {
                    return EmFilterMode.NON_MODE;
                }
            }
        }

        public EmFilterMode eLastFilterMode
        {
            set
            {
                // Same guard as eFilterMode. The AdjustParam setter writes this at the end of each
                // update.
                if (checkIdx())
                {
                    m_eLastFilterMode = value;
                }
            }
            get
            {
                if (checkIdx())
                {
                    return m_eLastFilterMode;
                }
                else
                {
                    return EmFilterMode.NON_MODE;
                }
            }
        }

        private bool IsCustomMode()
        {
            // True only when the current mode is CUSTOM and the previous mode was NON or CUSTOM.
            // For example, previous NON with current CUSTOM gives true, but previous being any
            // other mode with current CUSTOM gives false.
            bool before = (eLastFilterMode == EmFilterMode.NON_MODE) || (eLastFilterMode == EmFilterMode.CUSTOM_MODE);
            return before && (eFilterMode == EmFilterMode.CUSTOM_MODE);
        }

        #region パレット表示能力値

        /// <summary>
        /// [パレット表示能力値]
        /// </summary>
        public override LanveNor.Manager.ImageProcessingManager.ClassDllCapabilityData CapabilityData
        {
            set
            {
                try
                {
                    if (checkIdx())
                    {
                        // While a monochrome-saved index is pending for this window, the slider
                        // range and preset list are left untouched, so the list that index was
                        // read from is not rebuilt.
                        if (nPrevWB[m_iWindowIdx] != -1)
                        {

                            return;
                        }
                    }

                    ctmKelvinSlider1.ctmMultiSlider.SliderMax = value.srWhiteBalanceTemperatureMax.slNum;
                    ctmKelvinSlider1.ctmMultiSlider.SliderMin = value.srWhiteBalanceTemperatureMin.slNum;
                    ctmKelvinSlider1.ctmMultiSlider.SliderStep = value.srWhiteBalanceTemperatureStep.slNum;

                    // The preset list must be filled before the custom check below reads the
                    // selected item.
                    cmbWhiteBalance.iniWhiteBalancePresetItems(value.usWhiteBalancePreset);

                    if (cmbWhiteBalance != null && cmbWhiteBalance.SelectedItem != null && (cmbWhiteBalance.CtmSelectedItemValue<EWhiteBalancePreset>() == EWhiteBalancePreset.E_WB_CUSTOM))
                    {
                        ctmKelvinSlider1.ctmMultiSlider.Enabled = true;
                        ctmKelvinSlider1.lblKelvinValue.Visible = true;
                    }
                    else
                    {
                        ctmKelvinSlider1.ctmMultiSlider.Enabled = false;
                        ctmKelvinSlider1.lblKelvinValue.Visible = false;
                    }
                    paletteViewChange();
                    this.Invalidate();
                }
                catch (Exception)
                {
                }
            } // end set
        } // end CapabilityData

        #endregion

        #region パレット内容表示

        /// <summary>
        /// [パレット内容表示]
        /// </summary>
        public override LanveNor.Manager.ImageProcessingManager.ClassAdjustmentParameters AdjustParam
        {
            set
            {
                try
                {
                    bool isChangedColor = false;
                    // Tracks whether the adjustment parameters carry a white-balance preset; the
                    // monochrome branch later overrides this.
                    bool isValidWhiteBalancePalette = LanveNor.Manager.ImageProcessingManager.SetAdjustmentParameters.IsFieldPresentsOrg(value, EAdjustmentParameters.E_FID_eWhiteBalancePreset);
                    if (isValidWhiteBalancePalette)
                    {
                        this.Enabled = true;
                    }

                    if (value.eColorMode == EColorMode.E_COLOR_MODE_MONOCHROME)
                    {
                        // Only saves when the slot is empty. After the first monochrome update the
                        // combo shows unknown, so saving again would overwrite the real selection
                        // with unknown's index.
                        if (checkIdx() && nPrevWB[m_iWindowIdx] == -1 && IsCustomMode())
                        {
                            nPrevWB[m_iWindowIdx] = cmbWhiteBalance.SelectedIndex;
                        }
                        // モノクロの場合は、ホワイトバランスパレットはOFF
                        cmbWhiteBalance.SelectedIndex = cmbWhiteBalance.CtmGetSelectItem(EWhiteBalancePreset.E_WB_UNKNOWN);
                        isValidWhiteBalancePalette = false;
                        // Monochrome still counts as handled, so the panel itself stays enabled
                        // even though the combo is disabled.
                        isChangedColor = true;
                    }
                    else // カラー
                    {
                        if (checkIdx())
                        {
                            if (nPrevWB[m_iWindowIdx] != -1 && IsCustomMode())
                            {

                                // Restores the selection saved on entering monochrome and then
                                // clears the slot. A later AdjustParam in custom mode therefore
                                // won't restore again.
                                cmbWhiteBalance.SelectedIndex = nPrevWB[m_iWindowIdx];
                                clearPrevValue();
                            }
                        }
                    }

                    // Follows the preset field's presence, but is always false for monochrome
                    // because of the override above.
                    cmbWhiteBalance.Enabled = isValidWhiteBalancePalette;
                    if (isValidWhiteBalancePalette)
                    {
                        // ホワイトバランス選択
                        int index = cmbWhiteBalance.CtmGetSelectItem(value.eWhiteBalancePreset);
                        // A negative index means the preset is not among the combo's items, so the
                        // unknown item is selected instead.
                        if (0 <= index)
                        {
                            cmbWhiteBalance.SelectedIndex = index;
                        }
                        else
                        {
                            // 設定の無い物はやむなくDisable状態にする
                            cmbWhiteBalance.SelectedIndex = cmbWhiteBalance.CtmGetSelectItem(EWhiteBalancePreset.E_WB_UNKNOWN);
                        }

                        cmbWhiteBalance.Id = EAdjustmentParameters.E_FID_eWhiteBalancePreset;

                        // ケルビン温度表示
                        if (LanveNor.Manager.ImageProcessingManager.SetAdjustmentParameters.IsFieldPresentsOrg(value, EAdjustmentParameters.E_FID_srWhiteBalanceTemperature))
                        {
                            // When the value is unchanged, only the label is refreshed. Otherwise
                            // the value is clamped into [SliderMin, SliderMax]; for example, with
                            // a range of 2000–10000, an incoming 12000 becomes 10000 before it is
                            // assigned.
                            if (ctmKelvinSlider1.ctmMultiSlider.SliderValue == value.srWhiteBalanceTemperature.slNum)
                            {
                                ctmKelvinSlider1.setKelvinLabel(value.srWhiteBalanceTemperature.slNum);
                            }
                            else
                            {
                                int dValue = value.srWhiteBalanceTemperature.slNum;
                                if (dValue < ctmKelvinSlider1.ctmMultiSlider.SliderMin)
                                {
                                    dValue = ctmKelvinSlider1.ctmMultiSlider.SliderMin;
                                }
                                else if (dValue > ctmKelvinSlider1.ctmMultiSlider.SliderMax)
                                {
                                    dValue = ctmKelvinSlider1.ctmMultiSlider.SliderMax;
                                }
                                ctmKelvinSlider1.ctmMultiSlider.SliderValue = dValue;
                            }

                            // Setting SelectedIndex above may already have run
                            // cmbWhiteBalance_IndexChanged; this repeats the same custom-only rule
                            // after the slider value is set.
                            if (cmbWhiteBalance.CtmSelectedItemValue<EWhiteBalancePreset>() == EWhiteBalancePreset.E_WB_CUSTOM)
                            {
                                ctmKelvinSlider1.ctmMultiSlider.Enabled = true;
                                ctmKelvinSlider1.lblKelvinValue.Visible = true;
                            }
                            else
                            {
                                ctmKelvinSlider1.ctmMultiSlider.Enabled = false;
                                ctmKelvinSlider1.lblKelvinValue.Visible = false;
                            }

                            ctmKelvinSlider1.Id = EAdjustmentParameters.E_FID_srWhiteBalanceTemperature;
                        }
                        else { ctmKelvinSlider1.ctmMultiSlider.Enabled = false; ctmKelvinSlider1.lblKelvinValue.Visible = false; }
                        isChangedColor = true;
                    }

                    // Reaches false only for a colour image whose parameters lack the preset
                    // field; only then is the whole panel disabled.
                    if (!isChangedColor)
                    {
                        // 処理モード対象外項目
                        this.Enabled = false;
                    }
                    else
                    {
                        this.Enabled = true;
                    }

                    paletteViewChange();
                    this.Invalidate();

                    // Records this call's mode so the next IsCustomMode compares against it.
                    // Because of the checkIdx guards, this has no effect while the window index is
                    // invalid.
                    eLastFilterMode = eFilterMode;
                }
                catch (Exception)
                {
                }
            } // end set
        } // end AdjustParam

        #endregion
        #endregion

        #region ----- Constructor -----

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public WhiteBalancePanel() : base()
        {
            // UIコンポーネント生成メソッド
            InitializeComponent();

            // 最大時のパネルサイズを保存します。
            m_HeightMaxSize = this.Size.Height;
            // nPrevWB gets one slot per review window known to the MainProcess singleton at
            // construction, and each slot starts at -1.
            MainProcess mainProcess = MainProcess.getInstance();
            ReviewWindowInfoItem[] reviewItems = mainProcess.reviewWindowInfoManagement.reviewWindowInfoItemArray;
            nPrevWB = new int[reviewItems.Length];
            for (int i = 0; i < reviewItems.Length; i++)
            {
                // -1 means no value set
                nPrevWB[i] = -1;
            }

            // Subscribed after InitializeComponent, so setting SelectedIndex = -1 in the designer
            // code does not run the handler.
            cmbWhiteBalance.SelectedIndexChanged += new EventHandler(cmbWhiteBalance_IndexChanged);
        }

        #region イベント

        /// <summary>
        /// Runs for both user and programmatic selection changes, including the ones made in the
        /// AdjustParam setter. It enables the slider and shows the Kelvin label only for the custom
        /// preset.
        /// </summary>
        private void cmbWhiteBalance_IndexChanged(object sender, EventArgs e)
        {
            if (cmbWhiteBalance.CtmSelectedItemValue<EWhiteBalancePreset>() == EWhiteBalancePreset.E_WB_CUSTOM)
            {
                ctmKelvinSlider1.ctmMultiSlider.Enabled = true;
                ctmKelvinSlider1.lblKelvinValue.Visible = true;
            }
            else
            {
                ctmKelvinSlider1.ctmMultiSlider.Enabled = false;
                ctmKelvinSlider1.lblKelvinValue.Visible = false;
            }
            paletteViewChange();
            this.Invalidate();
        }

        #endregion
        #endregion

        #region ----- Private Method -----
        /// <summary>
        /// 再フォーマットメソッド
        /// </summary>
        public void reFormat()
        {


        }
        #endregion

        #region ----- Public Method -----

        /// <summary>
        /// Returns the selected item's preset value, not a numeric position.
        /// </summary>
        public EWhiteBalancePreset getSelectedIndex()
        {
            return cmbWhiteBalance.CtmSelectedItemValue<EWhiteBalancePreset>();
        }

        /// <summary>
        /// Passes the preset straight through to the combo's eOriginalPreset.
        /// </summary>
        public void setsetOriginalValueWhiteBalance(EWhiteBalancePreset preset)
        {
            cmbWhiteBalance.eOriginalPreset = preset;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Managed components are released only on an explicit dispose, not during
            // finalization.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Component Designerで生成したコード

        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WhiteBalancePanel));
            this.cmbWhiteBalance = new LanveNor.Ui.UiParts.CtmCmbWhiteBalance();
            this.ctmKelvinSlider1 = new LanveNor.Ui.UiParts.CtmKelvinSlider();
            this.SuspendLayout();
            this.BtnPaletteOpen.FlatAppearance.BorderSize = 0;
            this.BtnPaletteOpen.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.BtnPaletteOpen.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.BtnPaletteOpen.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.BtnPaletteOpen.Image = ((System.Drawing.Image)(resources.GetObject("BtnPaletteOpen.Image")));
            this.BtnPaletteOpen.TabIndex = 0;
            // 
            // cmbWhiteBalance
            // 
            this.cmbWhiteBalance.AllLineDisp = true;
            this.cmbWhiteBalance.AutoSize = true;
            this.cmbWhiteBalance.BackColor = System.Drawing.Color.Transparent;
            this.cmbWhiteBalance.CbPaletteParam = null;
            this.cmbWhiteBalance.CbPaletteParamBatch = null;
            this.cmbWhiteBalance.DropDownLines = 1;
            this.cmbWhiteBalance.eIconSize = LanveNor.Ui.Common.ECharIconSize.E_CHARICON_SIZE_NORMAL;
            this.cmbWhiteBalance.eOriginalPreset = LanveNor.Common.EWhiteBalancePreset.E_WB_UNKNOWN;
            this.cmbWhiteBalance.Font = new System.Drawing.Font("Verdana", 7F);
            this.cmbWhiteBalance.IconSizeFix = true;
            this.cmbWhiteBalance.Id = LanveNor.Common.EAdjustmentParameters.E_FID_usWidth;
            this.cmbWhiteBalance.Location = new System.Drawing.Point(10, 34);
            this.cmbWhiteBalance.Name = "cmbWhiteBalance";
            this.cmbWhiteBalance.SelectedIndex = -1;
            this.cmbWhiteBalance.SelectedItem = null;
            this.cmbWhiteBalance.SelectedText = "ctmShadowLabel1";
            this.cmbWhiteBalance.Size = new System.Drawing.Size(218, 22);
            this.cmbWhiteBalance.TabIndex = 1;
            // 
            // ctmKelvinSlider1
            // 
            this.ctmKelvinSlider1.AutoSize = true;
            this.ctmKelvinSlider1.BackColor = System.Drawing.Color.Transparent;
            this.ctmKelvinSlider1.CbPaletteParam = null;
            this.ctmKelvinSlider1.CbPaletteParamBatch = null;
            this.ctmKelvinSlider1.Den = 0;
            this.ctmKelvinSlider1.Id = LanveNor.Common.EAdjustmentParameters.E_FID_usWidth;
            this.ctmKelvinSlider1.Location = new System.Drawing.Point(17, 55);
            this.ctmKelvinSlider1.Name = "ctmKelvinSlider1";
            this.ctmKelvinSlider1.Size = new System.Drawing.Size(204, 39);
            this.ctmKelvinSlider1.TabIndex = 2;
            this.ctmKelvinSlider1.Text = "04132";
            // 
            // WhiteBalancePanel
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.Controls.Add(this.cmbWhiteBalance);
            this.Controls.Add(this.ctmKelvinSlider1);
            this.eProcessMode = LanveNor.Ui.AdustPalette.EPaletteProcessMode.E_PROCESS_MODE_COLOR;
            this.Name = "WhiteBalancePanel";
            this.Size = new System.Drawing.Size(239, 98);
            this.Controls.SetChildIndex(this.LblPaletteTilete, 0);
            this.Controls.SetChildIndex(this.BtnPaletteOpen, 0);
            this.Controls.SetChildIndex(this.ctmKelvinSlider1, 0);
            this.Controls.SetChildIndex(this.cmbWhiteBalance, 0);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        /// <summary>
        /// Designer container; Dispose releases it when it is set.
        /// </summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Preset selector; its selection decides whether the Kelvin slider is usable.
        /// </summary>
        private LanveNor.Ui.UiParts.CtmCmbWhiteBalance cmbWhiteBalance;
        /// <summary>
        /// Kelvin temperature slider. Its range comes from CapabilityData and its value from
        /// AdjustParam.
        /// </summary>
        private LanveNor.Ui.UiParts.CtmKelvinSlider ctmKelvinSlider1;
    }
}
