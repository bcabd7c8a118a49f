/*
 * Drives a palette panel with a color-mode combo box and a pair of effect sliders, and remembers a
 * slider value for each color mode in each review window. The window is chosen through usWindowID,
 * and every per-window read or write is guarded by checkIdx, so nothing is stored until a valid ID
 * is set. Camera data arrives in two steps: CapabilityData sets the slider ranges and flags
 * capability changes, then AdjustParam rebuilds the combo items if flagged, loads the mode and
 * slider value, and clears the flag. User edits go through the combo and slider handlers, which
 * swap the visible slider, mirror values between both sliders and store them under the current
 * mode.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using LanveNor.Common;
using LanveNor.Main.MainProcess;

using LanveNor.Manager.ImageProcessingManager;
using LanveNor.Manager;

using LanveNor.Ui;
using LanveNor.Ui.AdustPalette;
using LanveNor.Ui.Common;
using LanveNor.Ui.UiParts;
using LanveNor.Ui.Utilities;


using LanveNor.UiParts;

namespace LanveNor.Ui.Forms
{
    /// <summary>
    /// カラーモードパレットのフォーム情報を持つクラスです。
    /// </summary>
    public class ColorModePanel : CtmPalettePanel
    {
        /// <summary>ツールチップオブジェクト</summary>
        CtmToolTip toolTip;

        /// <summary>
        /// ウインドウインデックス
        /// </summary>
        private int m_iWindowIdx = -1;

        /// <summary>
        /// ウインドウを設定（各、ウィンドウと相互に呼ばれること）
        /// </summary>
        public int usWindowID
        {
            // Write-only: takes a one-based window ID, which is only ever used through
            // m_iWindowIdx.
            set
            {
                // Converts to a zero-based index, e.g. ID 1 gives index 0, while ID 0 gives -1,
                // which checkIdx rejects.
                m_iWindowIdx = value - 1;
            }
        }

        /// <summary>
        /// m_iWindowIdxのチェックを行います
        /// </summary>
        /// <returns>有効なインデックスならtrue</returns>
        private bool checkIdx()
        {
            // The valid range is 0 up to the number of review windows counted in the constructor;
            // before usWindowID is set the index is -1 and this returns false.
            if (0 <= m_iWindowIdx && m_iWindowIdx < m_dicSliderValue.Length)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// SldierValueの値を一括初期化を行います。
        /// </summary>
        public void clearSliderValue()
        {
            // Zeroes the remembered value of every color mode for the current window only; other
            // windows keep theirs, and an invalid index does nothing.
            if (checkIdx() && m_dicSliderValue[m_iWindowIdx] != null)
            {
                foreach (EColorMode colorMode in Enum.GetValues(typeof(EColorMode)))
                {
                    m_dicSliderValue[m_iWindowIdx][colorMode] = 0;
                }
            }
        }

        /// <summary>
        /// DuoTone初期値
        /// </summary>
        private ushort m_usDuoTonePreset = 0;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public ColorModePanel()
        {
            // Designer setup comes first because the following lines use cmbColorMode and
            // ctmAdjSliderColorMode, which it creates.
            InitializeComponent();

            // 初期状態で非活性にしておく
            this.cmbColorMode.Enabled = false;
            this.ctmAdjSliderColorMode.Enabled = false;

            InitToolTips();
            // The tooltip is disposed and this handler removed when the window handle is
            // destroyed.
            this.HandleDestroyed += new EventHandler(ColorModePanel_HandleDestroyed);

            // Creates one dictionary per review window so each window keeps its own slider value
            // per color mode; the count fixed here is what checkIdx tests against.
            MainProcess mainprocess = MainProcess.getInstance();
            var reviewWindowInfoItems = mainprocess.reviewWindowInfoManagement.reviewWindowInfoItemArray;
            m_dicSliderValue = new Dictionary<EColorMode, int>[reviewWindowInfoItems.Length];

            for (int i = 0; i < m_dicSliderValue.Length; i++)
            {
                m_dicSliderValue[i] = new Dictionary<EColorMode, int>();

                if (m_dicSliderValue[i] != null)
                {
                    // Every EColorMode value, E_COLOR_MODE_UNKNOWN included, starts at 0, so the
                    // later indexer reads by mode always find a key.
                    foreach (EColorMode colorMode in Enum.GetValues(typeof(EColorMode)))
                    {
                        m_dicSliderValue[i].Add(colorMode, 0);
                    }
                }
            }

            //オリジナルのスライダーの値を設定(ブランクシーンキャプチャ前のカラーモードで使用)
            m_srOriginalSliderValue.slNum = 0;
            // The default of 0 over 10 stays until setOriginalSliderValue overwrites it; only
            // slNum is read back, when the combo falls back to its original mode.
            m_srOriginalSliderValue.slDen = 10;

            // --- カラーモードの状態遷移のためのイベント登録 --- //
            // カラーモードのコンボボックスが変更した場合
            this.cmbColorMode.SelectedIndexChanged += new EventHandler(cmbColorMode_IndexChanged);
            // カラーモードのスライダーの値が変更した場合
            this.ctmAdjSliderColorMode.ctmMultiSlider.ctmSlider.ValueChanged += new EventHandler(cmbColorMode_SliderChanged);
			// Both sliders feed one handler, which tells them apart by sender.
			this.ctmAdjSliderColorMode.ctmMultiSlider709.ctmSlider.ValueChanged += new EventHandler(cmbColorMode_SliderChanged);
        }

        /// <summary>
        /// ツールチップを初期化します。
        /// </summary>
        public void InitToolTips()
        {
            toolTip = new CtmToolTip();

            // The tooltip text is looked up in the string table by the enum member's name.
            string sText = Utility.getStringTxt(StringTextEnums.E_STR_COLORMODE_TOOLTIP_DOLBY.ToString()).Text;
            toolTip.SetToolTip(this.ctmAdjSliderColorMode, sText);
        }

        /// <summary>
        /// カラーモードのコンボボックスを変更した時に呼び出される関数です。
        /// </summary>
        /// <param name="sender">送信元オブジェクト</param>
        /// <param name="e">イベント発生時のデータを含んでいるイベントパラメータ</param>
        private void cmbColorMode_IndexChanged(object sender, EventArgs e)
        {
            // The new mode decides, in the steps below, whether the sliders are enabled, which
            // slider is shown and which remembered value is loaded.
            EColorMode colorMode = this.cmbColorMode.CtmSelectedItemValue<EColorMode>();

            //非選択項目に切り替わっている場合は元の状態に戻して終了
            if (colorMode == EColorMode.E_COLOR_MODE_UNKNOWN)
            {
                // With a valid window, the saved pre-blank slider value becomes the original
                // mode's remembered value before the combo is put back to that mode.
                if (checkIdx() && m_dicSliderValue[m_iWindowIdx] != null)
                {
                    m_dicSliderValue[m_iWindowIdx][cmbColorMode.eOriginalMode] = m_srOriginalSliderValue.slNum;
                    this.cmbColorMode.SelectedIndex = this.cmbColorMode.CtmGetSelectItem<EColorMode>(cmbColorMode.eOriginalMode);

                    if (cmbColorMode.eOriginalMode == EColorMode.E_COLOR_MODE_SEPIA)
                    {
                        // For sepia (Duo Tone) the child preset combo is also restored to
                        // eOriginalPreset.
                        this.cmbColorMode.comboBoxChild.SelectedIndex = this.cmbColorMode.comboBoxChild.CtmGetSelectItem<EColorModeDuoTone>(eOriginalPreset);
                    }
                }
                else
                {
                    // Without a valid window only the mode selection is restored.
                    this.cmbColorMode.SelectedIndex = this.cmbColorMode.CtmGetSelectItem<EColorMode>(cmbColorMode.eOriginalMode);
                }
                return;
            }
            else
            //Silent Filter、Duo Tonを選択した場合は無効化
            if ( colorMode == EColorMode.E_COLOR_MODE_MONOCHROME || colorMode == EColorMode.E_COLOR_MODE_SEPIA)
            {
                // Monochrome and sepia have no effect strength here, so both sliders and their
                // container are disabled and both values reset to 0.
                this.ctmAdjSliderColorMode.ctmMultiSlider.Enabled = false;
				this.ctmAdjSliderColorMode.ctmMultiSlider709.Enabled = false;
                this.ctmAdjSliderColorMode.Enabled = false;

                this.ctmAdjSliderColorMode.ctmMultiSlider.SliderValue = 0;
				this.ctmAdjSliderColorMode.ctmMultiSlider709.SliderValue = 0;
            }
            // チューニング時（capablity が全て0の場合）は非活性
            else if (ctmAdjSliderColorMode.ctmMultiSlider.SliderMax == 0 &&
                ctmAdjSliderColorMode.ctmMultiSlider.SliderMin == 0 &&
                ctmAdjSliderColorMode.ctmMultiSlider.SliderStep == 0)
            {
                // A max, min and step that are all 0 give no usable range, so the sliders stay
                // disabled.
                this.ctmAdjSliderColorMode.ctmMultiSlider.Enabled = false;
				this.ctmAdjSliderColorMode.ctmMultiSlider709.Enabled = false;
                this.ctmAdjSliderColorMode.Enabled = false;

            }
            else
            {
                // Any other mode with a usable range enables both sliders and the container.
                this.ctmAdjSliderColorMode.ctmMultiSlider.Enabled = true;
				this.ctmAdjSliderColorMode.ctmMultiSlider709.Enabled = true;
                this.ctmAdjSliderColorMode.Enabled = true;
            }

            if (colorMode == EColorMode.E_COLOR_MODE_CINEMA)
            {
                // Cinema uses the 709 slider, so the standard slider is hidden and given the same
                // value to keep both aligned; other modes show the standard slider instead.
                this.ctmAdjSliderColorMode.ctmMultiSlider.Hide();
                this.ctmAdjSliderColorMode.ctmMultiSlider709.Show();
                // Lets the 709 slider go down to 0.
                this.ctmAdjSliderColorMode.ctmMultiSlider709.ctmSlider.LimitMinimumValue = 0;

                this.ctmAdjSliderColorMode.ctmMultiSlider.SliderValue = this.ctmAdjSliderColorMode.ctmMultiSlider709.SliderValue;

                this.ctmAdjSliderColorMode.Den = this.ctmAdjSliderColorMode.Den;
            }
            else
            {
                this.ctmAdjSliderColorMode.ctmMultiSlider.Show();
                this.ctmAdjSliderColorMode.ctmMultiSlider709.Hide();

                this.ctmAdjSliderColorMode.Den = this.ctmAdjSliderColorMode.Den;
            }
            // スライダー値設定
            if (checkIdx() && m_dicSliderValue[m_iWindowIdx] != null)
            {
                // Loads this mode's remembered value for the current window into both sliders, so
                // returning to a mode restores the value last used with it in this window.
                this.ctmAdjSliderColorMode.ctmMultiSlider.SliderValue = m_dicSliderValue[m_iWindowIdx][colorMode];
				this.ctmAdjSliderColorMode.ctmMultiSlider709.SliderValue = m_dicSliderValue[m_iWindowIdx][colorMode];
            }

            // Refreshes the palette view and repaints after the controls change.
            paletteViewChange();

            this.Invalidate();
        }

        /// <summary>
        /// カラーモードのスライダーを変更した時に呼び出される関数です。
        /// </summary>
        /// <param name="sender">送信元オブジェクト</param>
        /// <param name="e">イベント発生時のデータを含んでいるイベントパラメータ</param>
        private void cmbColorMode_SliderChanged(object sender, EventArgs e)
        {
            // The mode selected at the time of the change is the key the value is saved under.
            EColorMode colorMode = this.cmbColorMode.CtmSelectedItemValue<EColorMode>();
            int iSliderValue = 0;

            // The slider that raised the event is taken as the source and its value copied to the
            // other slider, so both hold the same value.
            if(sender == ctmAdjSliderColorMode.ctmMultiSlider.ctmSlider)
            {
                iSliderValue = ctmAdjSliderColorMode.ctmMultiSlider.SliderValue;

                //Multiの方が可視状態なので、Multiの方を正として設定する
                ctmAdjSliderColorMode.ctmMultiSlider709.SliderValue = iSliderValue;
            }
            else if (sender == ctmAdjSliderColorMode.ctmMultiSlider709.ctmSlider)
            {
                iSliderValue = ctmAdjSliderColorMode.ctmMultiSlider709.SliderValue;

                //BT709の方が可視状態なので、BT709の方を正として設定する
                ctmAdjSliderColorMode.ctmMultiSlider.SliderValue = iSliderValue;
            }

            // スライダー値保存
            if (checkIdx() && m_dicSliderValue[m_iWindowIdx] != null)
            {
                // Saved under the current mode for the current window; an event from neither
                // slider stores 0.
                m_dicSliderValue[m_iWindowIdx][colorMode] = iSliderValue;
            }
        }

        /// <summary>
        /// フォーム破棄前のイベントハンドラです。
        /// </summary>
        /// <param name="sender">送信元オブジェクト</param>
        /// <param name="e">イベント発生時のデータを含んでいるイベントパラメータ</param>
        private void ColorModePanel_HandleDestroyed(object sender, EventArgs e)
        {
            // The null check and reset keep the tooltip from being disposed twice.
            if (toolTip != null)
            {
                toolTip.Dispose();
                toolTip = null;
            }
            // Unsubscribes itself so the panel no longer holds this handler.
            this.HandleDestroyed -= ColorModePanel_HandleDestroyed;
        }

        /// <summary>
        /// 選択中のカラーモードを取得します。
        /// </summary>
        /// <returns>カラーモードコンボのインデックス</returns>
        public EColorMode getSelectedIndex()
        {
            // Returns the selected mode value, not the combo index.
            return cmbColorMode.CtmSelectedItemValue<EColorMode>();
        }

        /// <summary>
        /// カラーモードをセットします。
        /// </summary>
        public void setOriginalValueColorMode(EColorMode mode)
        {
            // Stores the mode the combo falls back to when E_COLOR_MODE_UNKNOWN gets selected.
            cmbColorMode.eOriginalMode = mode;
        }

        /// <summary>
        /// ブランク設定前のOpticalFiltaSliderの値を保存
        /// </summary>
        public void setOriginalSliderValue(int slNum, int slDen)
        {
            // Saved before a blank scene capture; only slNum is used later, as the remembered
            // value of the original mode.
            m_srOriginalSliderValue.slNum = slNum;
            m_srOriginalSliderValue.slDen = slDen;
        }

        /// <summary>
        /// デュアルトーン選択しているかを取得
        /// </summary>
        /// <returns>E_CM_DUO_TONEの時はデュアルトーンの番号 それ以外の時は0</returns>
        public EColorModeDuoTone getSelectedIndexDuoTone()
        {
            EColorModeDuoTone colorModeDuo = default(EColorModeDuoTone);

            // Returns the child combo's preset only when sepia is selected and the child combo
            // exists; otherwise it returns the enum default.
            if (cmbColorMode.CtmSelectedItemValue<EColorMode>() == EColorMode.E_COLOR_MODE_SEPIA &&
                cmbColorMode.comboBoxChild != null)
            {
                colorModeDuo = this.cmbColorMode.comboBoxChild.CtmSelectedItemValue<EColorModeDuoTone>();
            }
            return colorModeDuo;
        }

        /// <summary>
        /// デュアルトーン初期値設定
        /// </summary>
        public EColorModeDuoTone eOriginalPreset
        {
            // Read when the combo reverts to an original sepia mode, to restore the child preset.
            get
            {
                return m_eOriginalPreset;
            }
            set
            {
                m_eOriginalPreset = value;
            }
        }

        /// <summary>
        /// デュアルトーン初期値
        /// </summary>
        private EColorModeDuoTone m_eOriginalPreset;

        /// <summary>
        /// ColorModePanelそのものの状態
        /// </summary>
        private EmFilterMode m_eFilterMode;
        /// <summary>
        /// ColorModePanelそのものの状態
        /// </summary>
        public EmFilterMode eFilterMode
        {
            get
            {
                // Reports NON_MODE while no valid window is set, and the setter ignores writes
                // then, so the stored mode changes only once a valid window ID is set.
                if (!checkIdx())
                {
                    return EmFilterMode.NON_MODE;
                }
                return m_eFilterMode;
            }
            set
            {
                if(checkIdx())
                {
                    m_eFilterMode = value;
                }
            }
        }

        /// <summary>
        /// 直近のColorModePanel状態を保持する(m_eFilterModeと同じ初期値)
        /// </summary>
        private EmFilterMode m_eLastFilterMode;
        /// <summary>
        /// 直近のColorModePanel状態を保持する
        /// </summary>
        public EmFilterMode eLastFilterMode
        {
            get
            {
                // Same index guard as eFilterMode; AdjustParam copies eFilterMode here at its end,
                // so this holds the mode from the previous AdjustParam call.
                if (!checkIdx())
                {
                    return EmFilterMode.NON_MODE;
                }
                return m_eLastFilterMode;
            }
            set
            {
                if (checkIdx())
                {
                    m_eLastFilterMode = value;
                }
            }
        }


        /// <summary>
        /// カスタムモードかどうかの判定
        /// </summary>
        /// <returns>直近がoff状態または非mixableモードで,現在の設定が非mixableモードの時にtrue</returns>
        private bool IsCustomMode()
        {
            // Example: last NON_MODE with current CUSTOM_MODE gives true, and last CUSTOM_MODE
            // with current NON_MODE gives false; with an invalid window both read NON_MODE, so the
            // result is false.
            return ( eLastFilterMode == EmFilterMode.NON_MODE  || eLastFilterMode == EmFilterMode.CUSTOM_MODE ) && 
                eFilterMode == EmFilterMode.CUSTOM_MODE;
        }

        /// <summary>
        /// 一括設定であるか
        /// </summary>
        public bool m_batchSetting;
        /// <summary>
        /// 一括設定か単独設定か
        /// </summary>
        public bool batchSetting
        {
            set
            {
                m_batchSetting = value;
                // Also writes the base class's setting flag before reFormat is called.
                setting = value;
                reFormat();
            }
        }

        /// <summary>
        /// 再フォーマット
        /// </summary>
        public void reFormat()
        {

        }

        /// <summary>
        /// カラーモードの Capability Data
        /// </summary>
        private uint m_usColorMode;

        /// <summary>
        /// カラーモードの機能情報が変化したかどうか
        /// </summary>
        private bool m_bColorModeCapChanged = false;

        /// <summary>
        /// カラーモード毎のスライダー値を記憶
        /// </summary>
        private Dictionary<EColorMode, int>[] m_dicSliderValue;

        /// <summary>
        /// ブランクシーンキャプチャ前のスライダー設定
        /// </summary>
        private ClassAdjustmentParameters.SRATIONAL m_srOriginalSliderValue;

        /// <summary>
        /// 機能情報取得
        /// </summary>
        public override ClassDllCapabilityData CapabilityData
        {
            set
            {
                // Any exception is caught and ignored, which leaves the later steps of this setter
                // undone.
                try
                {
                    //カラーモード
                    if (m_usColorMode != value.usColorMode)
                    {
                        // The flag stays set until the end of the next AdjustParam call, which
                        // rebuilds the combo items while it is set.
                        m_bColorModeCapChanged = true;
                    }
                    m_usColorMode = value.usColorMode;

                    //Duo Tone
                    if(m_usDuoTonePreset!=value.usColorModeDuoTonePreset)
                    {
                        m_bColorModeCapChanged = true;
                        m_usDuoTonePreset = value.usColorModeDuoTonePreset;
                    }

                    // Both sliders take the same max, min and step from the capability data, so
                    // swapping the visible slider keeps the range.
                    this.ctmAdjSliderColorMode.ctmMultiSlider.SliderMax = value.srColorModeEffectSliderMax.slNum;
					this.ctmAdjSliderColorMode.ctmMultiSlider709.SliderMax = value.srColorModeEffectSliderMax.slNum;
                    this.ctmAdjSliderColorMode.ctmMultiSlider.SliderMin = value.srColorModeEffectSliderMin.slNum;
					this.ctmAdjSliderColorMode.ctmMultiSlider709.SliderMin = value.srColorModeEffectSliderMin.slNum;
					
					this.ctmAdjSliderColorMode.ctmMultiSlider.SliderStep = value.srColorModeEffectSliderStep.slNum;
					this.ctmAdjSliderColorMode.ctmMultiSlider709.SliderStep = value.srColorModeEffectSliderStep.slNum;
                    // With monochrome or sepia selected the slider is disabled and zeroed, and the
                    // setter returns before the all-zero range check below.
                    if (this.cmbColorMode != null && this.cmbColorMode.SelectedItem != null)
                    {
                        if (this.cmbColorMode.CtmSelectedItemValue<EColorMode>() == EColorMode.E_COLOR_MODE_MONOCHROME ||
                            this.cmbColorMode.CtmSelectedItemValue<EColorMode>() == EColorMode.E_COLOR_MODE_SEPIA)
                        {
                            this.ctmAdjSliderColorMode.ctmMultiSlider.Enabled = false;
                            this.ctmAdjSliderColorMode.Enabled = false;
                            this.ctmAdjSliderColorMode.ctmMultiSlider.SliderValue = 0;
                            return;
                        }
                    }
					

                    // チューニング時（capablity が全て0の場合）は非活性
                    if (value.srColorModeEffectSliderMax.slNum == 0 &&
                        value.srColorModeEffectSliderMin.slNum == 0 &&
                        value.srColorModeEffectSliderStep.slNum == 0)
                    {
                        // A max, min and step that are all 0 mark tuning data, so the slider
                        // container is disabled.
                        this.ctmAdjSliderColorMode.Enabled = false;
                    }
                    else
                    {
                        this.ctmAdjSliderColorMode.Enabled = true;
                    }
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// カメラの調整値が引数に設定されます。
        /// </summary>
        public override ClassAdjustmentParameters AdjustParam
        {
            set
            {
                try
                {
                    // The panel stays enabled only if at least one of the two color-mode fields is
                    // present in value.
                    bool visibleFlg = false;

                    // カラーモード用：要求されたパレットですか？
                    if (SetAdjustmentParameters.IsFieldPresentsOrg(value, EAdjustmentParameters.E_FID_eColorMode) == true)
                    {
                        // 非対象バージョンは非活性
                        if (this.cmbColorMode.Enabled = MainProcess.getInstance().checkColorModeProcessVersion(value.eProcessVersion))
                        {
                            // The assignment above enables the combo and branches on the same
                            // version check; when enabled, the items are rebuilt only if
                            // CapabilityData flagged a change.
                            if (m_bColorModeCapChanged)
                            {
                                this.cmbColorMode.initColorModeItems(m_usColorMode, m_usDuoTonePreset);
                            }

                            //Duo Toneプリセット
                            if (this.cmbColorMode.comboBoxChild != null)
                            {
                                // A preset of 0 leaves the child combo selection unchanged.
                                if (value.eDuoTonePreset > 0)
                                {
                                    int usDuoTonePreset = this.cmbColorMode.comboBoxChild.CtmGetSelectItem<EColorModeDuoTone>(value.eDuoTonePreset);
                                    this.cmbColorMode.comboBoxChild.SelectedIndex = usDuoTonePreset;
                                }
                            }

                            //ColorMode Preset設定
                            this.cmbColorMode.PresetId = EAdjustmentParameters.E_FID_eDuoTonePreset;

                            //ColorMode
                            int index = this.cmbColorMode.CtmGetSelectItem<EColorMode>(value.eColorMode);
                            // Only a non-negative index is applied; a negative result leaves the
                            // current selection.
                            if (0 <= index)
                            {
                                this.cmbColorMode.SelectedIndex = index;
                            }

                            //ColorMode Id設定
                            cmbColorMode.Id = EAdjustmentParameters.E_FID_eColorMode;
                        }
                        else
                        {
                            // An unsupported process version leaves the combo disabled with empty
                            // text, but the field still counts as present for visibleFlg.
                            this.cmbColorMode.SelectedText = "";
                        }
                        visibleFlg = true;
                    }

                    // カラーモード調整値用：要求されたパレットですか？
                    if (SetAdjustmentParameters.IsFieldPresentsOrg(value, EAdjustmentParameters.E_FID_srColorModeEffectSlider) == true)
                    {
                        // Den comes from the camera value; the numerator goes to the 709 slider
                        // for cinema and to the standard slider otherwise, matching the slider
                        // cmbColorMode_IndexChanged shows.
                        this.ctmAdjSliderColorMode.Den = value.srColorModeEffectSlider.slDen;
                        int sliderValue = value.srColorModeEffectSlider.slNum;
                        if (value.eColorMode == EColorMode.E_COLOR_MODE_CINEMA)
                        {
                            this.ctmAdjSliderColorMode.ctmMultiSlider709.SliderValue = sliderValue;
                        }
                        else
                        {
                            this.ctmAdjSliderColorMode.ctmMultiSlider.SliderValue = sliderValue;
                        }

                        this.ctmAdjSliderColorMode.Id = EAdjustmentParameters.E_FID_srColorModeEffectSlider;

                        visibleFlg = true;

                        // The camera value becomes the remembered value only with a valid window,
                        // a combo change that was not mode-only and IsCustomMode true; otherwise
                        // the per-mode memory is left unchanged.
                        if (checkIdx() &&
                            m_dicSliderValue[m_iWindowIdx] != null &&
                            cmbColorMode.bModeChangeOnly == false &&
                            IsCustomMode()==true)
                        {
                            m_dicSliderValue[m_iWindowIdx][value.eColorMode] = value.srColorModeEffectSlider.slNum;
                        }

                        // Silent Filter、Duo Tone
                        if ((EColorMode.E_COLOR_MODE_MONOCHROME == value.eColorMode) ||
                            (EColorMode.E_COLOR_MODE_SEPIA == value.eColorMode))
                        {
                            // Here the enabled state follows the camera's mode, not the combo
                            // selection.
                            this.ctmAdjSliderColorMode.ctmMultiSlider.Enabled = false;
							this.ctmAdjSliderColorMode.ctmMultiSlider709.Enabled = false;
                            this.ctmAdjSliderColorMode.Enabled = false;
                        }
                        else
                        {
                            this.ctmAdjSliderColorMode.ctmMultiSlider.Enabled = true;
							this.ctmAdjSliderColorMode.ctmMultiSlider709.Enabled = true;
                            this.ctmAdjSliderColorMode.Enabled = true;
                        }
                    }
                    else
                    {
                        // Without the slider field the slider container is disabled.
                        this.ctmAdjSliderColorMode.Enabled = false;
                    }

                    // 要求が無いのでパレットを非表示化
                    if (visibleFlg == false)
                    {
                        // Disables the whole panel when neither field was present.
                        this.Enabled = false;
                    }
                    else
                    {
                        this.Enabled = true;
                    }

                    // パレットビューを切り替え
                    paletteViewChange();

                    // 再描画 //
                    this.Invalidate();
                    // Cleared whether or not a rebuild ran, so later calls skip the rebuild until
                    // CapabilityData reports another change.
                    m_bColorModeCapChanged = false;
                    // Records the current mode so that IsCustomMode in the next call compares
                    // against it.
                    eLastFilterMode = eFilterMode;
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Created in InitializeComponent; it holds the selected mode, the original mode and the
        /// Duo Tone child combo.
        /// </summary>
        private CtmCmbColorMode cmbColorMode;
        /// <summary>
        /// Holds the standard slider and the 709 slider, of which cmbColorMode_IndexChanged shows
        /// only one.
        /// </summary>
        private CtmPartialRangeSlider ctmAdjSliderColorMode;

        /// <summary>
        /// コントロールの使用を完了するクリーンアップをします。
        /// </summary>
        /// <param name="disposing">管理されたリソースを破棄する場合は<c>true</c>。それ以外の場合は<c>false</c>。</param>
        protected override void Dispose( bool disposing )
        {
            // Only the designer container is disposed here; the tooltip is released in
            // ColorModePanel_HandleDestroyed.
            if( disposing && (components != null) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ColorModePanel));
            this.cmbColorMode = new LanveNor.Ui.UiParts.CtmCmbColorMode();
            this.SuspendLayout();
            this.ctmAdjSliderColorMode = new LanveNor.Ui.UiParts.CtmPartialRangeSlider();
            // 
            // BtnPaletteOpen
            // 
            this.BtnPaletteOpen.TabIndex = 0;
            this.BtnPaletteOpen.FlatAppearance.BorderSize = 0;
            this.BtnPaletteOpen.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.BtnPaletteOpen.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.BtnPaletteOpen.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.BtnPaletteOpen.Image = ((System.Drawing.Image)(resources.GetObject("BtnPaletteOpen.Image")));
            // 
            // cmbColorMode
            // 
            this.cmbColorMode.AllLineDisp = true;
            this.cmbColorMode.BackColor = System.Drawing.Color.Transparent;
            this.cmbColorMode.CbPaletteParam = null;
            this.cmbColorMode.CbPaletteParamBatch = null;
            this.cmbColorMode.DropDownLines = 1;
            this.cmbColorMode.eIconSize = LanveNor.Ui.Common.ECharIconSize.E_CHARICON_SIZE_NORMAL;
            this.cmbColorMode.Enabled = false;
            this.cmbColorMode.eOriginalMode = LanveNor.Common.EColorMode.E_COLOR_MODE_UNKNOWN;
            this.cmbColorMode.Font = new System.Drawing.Font("Verdana", 6.75F);
            this.cmbColorMode.IconSizeFix = true;
            this.cmbColorMode.Id = LanveNor.Common.EAdjustmentParameters.E_FID_usWidth;
            this.cmbColorMode.Location = new System.Drawing.Point(10, 34);
            this.cmbColorMode.Name = "cmbColorMode";
            this.cmbColorMode.SelectedIndex = -1;
            this.cmbColorMode.SelectedItem = null;
            this.cmbColorMode.SelectedText = "E_STR_COLMODE_STANDARD";
            this.cmbColorMode.Size = new System.Drawing.Size(218, 22);
            this.cmbColorMode.TabIndex = 1;
            // 
            // ctmAdjSliderColorMode
            // 
            this.ctmAdjSliderColorMode.AutoSize = true;
            this.ctmAdjSliderColorMode.BackColor = System.Drawing.Color.Transparent;
            this.ctmAdjSliderColorMode.CbPaletteParam = null;
            this.ctmAdjSliderColorMode.CbPaletteParamBatch = null;
            this.ctmAdjSliderColorMode.Den = 0;
            this.ctmAdjSliderColorMode.Id = LanveNor.Common.EAdjustmentParameters.E_FID_srColorModeEffectSlider;
            this.ctmAdjSliderColorMode.Location = new System.Drawing.Point(17, 56);
            this.ctmAdjSliderColorMode.Name = "ctmAdjSliderColorMode";
            this.ctmAdjSliderColorMode.Size = new System.Drawing.Size(212, 37);
            this.ctmAdjSliderColorMode.TabIndex = 2;
            // 
            // ColorModePanel
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.AutoSize = false;
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.Controls.Add(this.cmbColorMode);
            this.Controls.Add(this.ctmAdjSliderColorMode);
            this.eProcessMode = LanveNor.Ui.AdustPalette.EPaletteProcessMode.E_PROCESS_MODE_COLOR;
            this.Name = "ColorModePanel";
            this.Size = new System.Drawing.Size(239, 98);
            this.Controls.SetChildIndex(this.LblPaletteTilete, 0);
            this.Controls.SetChildIndex(this.BtnPaletteOpen, 0);
            this.Controls.SetChildIndex(this.cmbColorMode, 0);
            this.Controls.SetChildIndex(this.ctmAdjSliderColorMode, 0);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
