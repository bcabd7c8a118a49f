/*
 * Implements the monochrome toning palette, keeping a preset combo box, an effect slider and an
 * RGB color graph in step with each other. The AdjustParam setter, sliderValueCalcu and
 * ChangeSliderEnable use the preset capability, channel maxima and slider range that the
 * CapabilityData setter stores, so their results depend on the last capability set. Changes flow
 * two ways: picking a preset or moving the slider recomputes RGB gains in sliderValueCalcu and
 * pushes them into the graph, while editing the graph directly saves its gains as the user preset
 * and switches the combo to USER. The m_bCmbBoxChanged flag tells those two paths apart, and
 * btnReset restores values from the capture-reset parameters or the configured reset mode.
 */
using LanveNor.UiParts;
using LanveNor.Common;
using static LanveNor.Common.Const;
using LanveNor.Manager.ImageProcessingManager;
using LanveNor.Ui.AdustPalette;
using LanveNor.Ui.Control;
using LanveNor.Ui.UiParts;
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

namespace LanveNor.Ui.Forms
{
    /// <summary>
    /// 色調整モノトーンパレット
    /// </summary>
    public class MonoTorningPanel : CtmPalettePanel
    {
        #region メンバー
        /// <summary>
        /// Created in InitToolTips and disposed and nulled when the window handle is destroyed.
        /// </summary>
        private CtmToolTip toolTip;                    //ツールチップ

        /// <summary>
        /// Stored by the CapabilityData setter; zero disables toning, and the AdjustParam setter
        /// reuses it to rebuild the combo items.
        /// </summary>
        private UInt16 usMonoTonePreset;               //モノクロトーンプリセット

        /// <summary>
        /// 一括設定画面の設設定かどうか
        /// </summary>
        public bool m_batchSetting = false;

        // コンボボックス変更中かどうか
        private bool m_bCmbBoxChanged;

        /// <summary>
        /// 一括設定画面の設設定かどうか
        /// </summary>
        public bool batchSetting
        {
            set
            {
                // The property is write-only: it stores the flag and copies it into the inherited
                // setting member. btnReset_Click reads m_batchSetting to choose Reset(true) and to
                // force the NONE preset with a zero slider.
                m_batchSetting = value;
                setting = value;
                reFormat();
            }
        }
        #endregion


        #region 機能停止中ボタン一時回避

        /// <summary>
        /// colorPickerFreezeボタン一時回避用
        /// 
        /// 機能停止中ボタン一時回避
        /// 
        /// </summary>
        public void reFormat()
        {

        }
        #endregion


        #region プロパティ
        /// <summary>
        /// クラスDLL CapabilityData値設定
        /// </summary>
        /// <remarks>
        /// clsEnvDataManagerより取得した値を設定する
        /// </remarks>
        public override ClassDllCapabilityData CapabilityData
        {
            set
            {
                // Any exception inside is swallowed, so a failure partway leaves the controls as
                // far as they had been set.
                try
                {
                    // Kept so the AdjustParam setter can rebuild the combo items with the same
                    // capability later.
                    usMonoTonePreset = value.usMonochromeTonePreset;

                    // モノクロトーンコンボボックス初期化
                    ctmComboBoxMonoTorning.initTorningItems(usMonoTonePreset);

                    // Zero means toning is not supported: the combo and slider are disabled and
                    // the slider is zeroed, while the graph maxima and slider range are not
                    // touched here.
                    if (0 < usMonoTonePreset)
                    {
                        // この機能の許可判定はモノクロトーン調整可否のみで行う。
                        ctmComboBoxMonoTorning.Enabled = true;
                        // These maxima are the divisors that turn 16-bit channel values into gains
                        // in the AdjustParam setter and in sliderValueCalcu.
                        ctmColorAdjust.usColorAdjustRedMax = value.usMonochromeToneRedMax;
                        ctmColorAdjust.usColorAdjustRedMin = value.usMonochromeToneRedMin;
                        ctmColorAdjust.usColorAdjustGreenMax = value.usMonochromeToneGreenMax;
                        ctmColorAdjust.usColorAdjustGreenMin = value.usMonochromeToneGreenMin;
                        ctmColorAdjust.usColorAdjustBlueMax = value.usMonochromeToneBlueMax;
                        ctmColorAdjust.usColorAdjustBlueMin = value.usMonochromeToneBlueMin;

                        // Once any of min, step or max is non-zero, ChangeSliderEnable starts
                        // acting; while all three are zero it leaves the slider alone.
                        ctmAdjSliderToning.ctmMultiSlider.SliderMin = value.srMonochromeToneEffectSliderMin.slNum;
                        ctmAdjSliderToning.ctmMultiSlider.SliderStep = value.srMonochromeToneEffectSliderStep.slNum;
                        ctmAdjSliderToning.ctmMultiSlider.SliderMax = value.srMonochromeToneEffectSliderMax.slNum;
                    }
                    else
                    {
                        ctmComboBoxMonoTorning.Enabled = false;
                        ctmAdjSliderToning.ctmMultiSlider.SliderValue = 0;
                        ctmAdjSliderToning.Enabled = false;
                    }

                    // パレット開閉動作に紐づく制御
                    paletteViewChange();
                }
                catch (Exception)
                {

                }
            }
        }

        /// <summary>
        /// クラスDLL AdjustParam値設定
        /// </summary>
        /// <remarks>
        /// clsEnvDataManagerより取得した値を設定する
        /// </remarks>
        public override ClassAdjustmentParameters AdjustParam
        {
            set
            {
                try
                {
                    // 全ての値を持っていない場合、機能を使用不可能とする
                    // ただし、コンボボックスは入力値が無い場合も強制的に選択アイテムが選ばれるので入力チェックから除外する
                    Boolean bEnableFlg = false;

                    //モノクロ調整（トーニング）
                    if (SetAdjustmentParameters.IsFieldPresentsOrg(value, EAdjustmentParameters.E_FID_srMonochromeToneEffectSlider))
                    {
                        // The Id is assigned only when the field is present, but the value and
                        // denominator below are copied unconditionally, so an absent field still
                        // overwrites the slider with whatever the struct holds.
                        ctmAdjSliderToning.Id = EAdjustmentParameters.E_FID_srMonochromeToneEffectSlider;
                        bEnableFlg = true;
                    }
                    ctmAdjSliderToning.ctmMultiSlider.SliderValue = value.srMonochromeToneEffectSlider.slNum;
                    ctmAdjSliderToning.Den = value.srMonochromeToneEffectSlider.slDen;

                    //モノクロトーンプリセット
                    if (SetAdjustmentParameters.IsFieldPresentsOrg(value, EAdjustmentParameters.E_FID_eMonochromeTonePreset))
                    {
                        // 先に正しいトーンプリセットに変えておく
                        ctmComboBoxMonoTorning.initTorningItems(usMonoTonePreset);

                        // A negative index means the preset is not among the items built from
                        // usMonoTonePreset, and the current selection is kept.
                        Int32 lIndex = ctmComboBoxMonoTorning.CtmGetSelectItem(value.eMonochromeTonePreset);
                        if (0 <= lIndex)
                        {
                            ctmComboBoxMonoTorning.SelectedIndex = lIndex;
                        }
                        ctmComboBoxMonoTorning.Id = EAdjustmentParameters.E_FID_eMonochromeTonePreset;
                        bEnableFlg = true;
                    }

                    // Runs after the preset is selected so the slider state matches it: NONE or
                    // USER disable and zero the slider.
                    ChangeSliderEnable();


                    //モノクロ調整（R)
                    if (SetAdjustmentParameters.IsFieldPresentsOrg(value, EAdjustmentParameters.E_FID_usMonochromeToneRed) &&
                        SetAdjustmentParameters.IsFieldPresentsOrg(value, EAdjustmentParameters.E_FID_usMonochromeToneGreen) &&
                        SetAdjustmentParameters.IsFieldPresentsOrg(value, EAdjustmentParameters.E_FID_usMonochromeToneBlue))
                    {
                        ctmColorAdjust.Enabled = true;

                        // The graph gain times the channel maximum is truncated to UInt16 before
                        // comparing. For a gain of 0.5 and a maximum of 65535 this gives 32767, so
                        // an incoming 32767 counts as unchanged and nothing is recomputed.
                        if ((value.usMonochromeToneRed.CompareTo((UInt16)(ctmColorAdjust.RGB.R * ctmColorAdjust.usColorAdjustRedMax)) != 0) ||
                            (value.usMonochromeToneGreen.CompareTo((UInt16)(ctmColorAdjust.RGB.G * ctmColorAdjust.usColorAdjustGreenMax)) != 0) ||
                            (value.usMonochromeToneBlue.CompareTo((UInt16)(ctmColorAdjust.RGB.B * ctmColorAdjust.usColorAdjustBlueMax)) != 0))
                        {
                            // Only for the USER preset are the incoming values stored as custom
                            // gains, each channel divided by its maximum, so sliderValueCalcu uses
                            // them instead of the preset table.
                            if (value.eMonochromeTonePreset == enMonochromeTorningPreset.USER)
                            {
                                // ユーザー設定のプリセットに保存
                                ctmComboBoxMonoTorning.setMonoTorningSettingCustumParam(
                                    new FColorFloat((double)value.usMonochromeToneRed / ctmColorAdjust.usColorAdjustRedMax,
                                                    (double)value.usMonochromeToneGreen / ctmColorAdjust.usColorAdjustGreenMax,
                                                    (double)value.usMonochromeToneBlue / ctmColorAdjust.usColorAdjustBlueMax));
                            }

                            // カラーグラフの下に出る調整値を反映
                            sliderValueCalcu();
                        }

                        // The graph reports under the blue field's Id, although it was enabled
                        // only when all three channels are present.
                        ctmColorAdjust.Id = EAdjustmentParameters.E_FID_usMonochromeToneBlue;
                        bEnableFlg = true;
                    }

                    // The panel stays enabled if at least one group was present: the slider, the
                    // preset, or all three RGB channels.
                    if (bEnableFlg == false)
                    {
                        this.Enabled = false;
                    }
                    else
                    {
                        this.Enabled = true;
                    }

                    // パレット開閉動作に紐づく制御
                    paletteViewChange();

                    this.Invalidate();
                }
                catch (Exception)
                {
                }
            }
        }
        #endregion


        #region コンストラクタ／デストラクタ
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public MonoTorningPanel()
            : base()
        {
            // このメソッドは、デザイナ サポートに必要です。
            // コード エディタで変更しないでください。
            InitializeComponent();

            // Graph edits go to HandleValueChanged, which uses m_bCmbBoxChanged to decide whether
            // the change came from the user.
            ctmColorAdjust.valueChanged += new CtmColorAdjust.ValueChangedHandler(HandleValueChanged);
            // Both buttons share TabKeyDownEvent so that tabbing out of this palette lands on the
            // next palette's head control.
            btnReset.TabKeyDownEvent += new EventHandler(TabKeyDownEvent);
            BtnPaletteOpen.TabKeyDownEvent += new EventHandler(TabKeyDownEvent);

            // ツールチップ初期化
            InitToolTips();
            // The tooltip is released when the window handle goes away rather than in Dispose.
            HandleDestroyed += new EventHandler(MonoTorningPanel_HandleDestroyed);
            // スライダーの変更イベント追加
            ctmAdjSliderToning.ctmMultiSlider.ctmSlider.ValueChanged += CtmSlider_ValueChanged;
        }

        /// <summary>
        /// Moving the slider recomputes the gains so the color graph follows it.
        /// </summary>
        private void CtmSlider_ValueChanged(object sender, EventArgs e)
        {
            // モノトーンスライダーに伴ってカラーグラフの位置も変更する
            sliderValueCalcu();
        }

        /// <summary>
        /// Turns the selected preset and slider position into RGB gains and pushes them into the
        /// graph. Presets whose table row has bDoCalc use SliderValue divided by Den as an integer
        /// step. The USER preset with stored custom gains uses those gains directly. Every other
        /// case uses the table row with a step of zero.
        /// </summary>
        private FColorFloat sliderValueCalcu()
        {
            //加重平均計算
            enMonochromeTorningPreset priset = ctmComboBoxMonoTorning.CtmSelectedItemValue<enMonochromeTorningPreset>();
            MonoTornCalcData calcData = MONOTONE_CALC_DATAS.Find(data => data.preset.Equals(priset));
            int calcuSliderRGB(ushort color, int sliderVal)
            {
                // Integer arithmetic that scales each channel's distance from 32768 by (5 + step)
                // / 5. For color 40000 and step 1: 40000 * 6 / 5 = 48000, minus 32768 / 5 = 6553,
                // gives 41447. Step 0 returns the color unchanged, and step -5 gives 32768 for
                // every channel.
                return (color * (5 + sliderVal) / 5) - (32768 * sliderVal / 5);
            }

            //計算するかどうか
            int slideVal = 0;
            FColorFloat fcolor = null;
            FColorFloat custumP = ctmComboBoxMonoTorning.getMonoTorningSettingParam(
                ctmComboBoxMonoTorning.CtmSelectedItemValue<enMonochromeTorningPreset>());
            if (calcData.bDoCalc)
            {
                // コンボボックスで選択したプリセットに対応する処理なので
                // CaptInfoに直接値を入れてはいけない
                slideVal = ctmAdjSliderToning.ctmMultiSlider.SliderValue / ctmAdjSliderToning.Den;
            }
            else if (priset == enMonochromeTorningPreset.USER && custumP != null)
            {
                fcolor = custumP;
            }

            if (fcolor == null)
            {
                fcolor = new FColorFloat();
                // Each channel is divided by the graph maximum from CapabilityData to get a gain.
                fcolor.R = (double)calcuSliderRGB(calcData.R, slideVal) / ctmColorAdjust.usColorAdjustRedMax;
                fcolor.G = (double)calcuSliderRGB(calcData.G, slideVal) / ctmColorAdjust.usColorAdjustGreenMax;
                fcolor.B = (double)calcuSliderRGB(calcData.B, slideVal) / ctmColorAdjust.usColorAdjustBlueMax;
            }

            // The flag is held around the graph update so that HandleValueChanged, if the update
            // raises it, does not treat the new gains as a user edit and flip the combo to USER.
            m_bCmbBoxChanged = true;
            ctmColorAdjust.UpdateFromRGBgains(fcolor);
            // The label shows the graph's filter string after the new gains are applied.
            labelCMY.Text = ctmColorAdjust.GetFilterString();
            m_bCmbBoxChanged = false;

            return fcolor;
        }

        /// <summary>
        /// ツールチップ初期化
        /// </summary>
        public void InitToolTips()
        {
            // A new tooltip is created on each call, and its message is looked up in the string
            // table by the enum's name.
            toolTip = new CtmToolTip();
            const StringTextEnums toolTipId = StringTextEnums.E_STR_TOOLTIP_MONO_TORN_BAR;
            string toolTipMessage = Ui.Utilities.Utility.getStringTxt(toolTipId.ToString()).Text;
            toolTip.SetToolTip(ctmAdjSliderToning, toolTipMessage);
        }

        /// <summary>
        /// ハンドルが破棄されたイベント
        /// </summary>
        /// <param name="sender">イベント発生元</param>
        /// <param name="e">イベントデータ</param>
        private void MonoTorningPanel_HandleDestroyed(object sender, System.EventArgs e)
        {
            // Nulling after disposal makes a second destroy skip the dispose.
            if (toolTip != null)
            {
                toolTip.Dispose();
                toolTip = null;
            }
            // Unsubscribing with a new delegate works because delegates compare equal by target
            // and method.
            HandleDestroyed -= new System.EventHandler(MonoTorningPanel_HandleDestroyed);
        }

        #endregion


        /// <summary>
        /// Tabキー押下後のイベント
        /// </summary>
        /// <remarks>Tabキーによる移動順序を正常化するメソッド</remarks>
        private void TabKeyDownEvent(object sender, System.EventArgs e)
        {

            // The redirect applies unless Shift alone is held, so Shift+Tab keeps the default
            // order. With the palette open, only BtnPaletteOpen hands focus to the next palette.
            // With it closed, only the other sender, btnReset, does. TabKeyFlag on BtnPaletteOpen
            // is set in both cases.
            if 
            (
                (System.Windows.Forms.Control.ModifierKeys != Keys.Shift)
            )
            {
                if (PanelViewStatus == true)
                {
                    if (sender == BtnPaletteOpen)
                    {
                        PaletteParam.Palette2.HeadControl.Focus();
                        BtnPaletteOpen.TabKeyFlag = true;
                    }
                }
                else if(sender != BtnPaletteOpen)
                {
                    PaletteParam.Palette2.HeadControl.Focus();
                    BtnPaletteOpen.TabKeyFlag = true;
                }
            }
        }

        #region 一括画面差分
        /// <summary>
        /// モノトーンリセットボタンクリックイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnReset_Click(object sender, System.EventArgs e)
        {
            // The capture-reset RGB from reviewWindow becomes the graph's reset target before
            // Reset runs; without reviewWindow the earlier reset values stay.
            if(reviewWindow != null)
            {
                ctmColorAdjust.usColorAdjustCaptResetRed = reviewWindow.AdjustParam_forCaptReset.usMonochromeToneRed;
                ctmColorAdjust.usColorAdjustCaptResetGreen = reviewWindow.AdjustParam_forCaptReset.usMonochromeToneGreen;
                ctmColorAdjust.usColorAdjustCaptResetBlue = reviewWindow.AdjustParam_forCaptReset.usMonochromeToneBlue;
            }

            // The batch flag is passed straight through as the Reset argument.
            if (m_batchSetting)
            {
                ctmColorAdjust.Reset(true);
            }
            else
            {
                ctmColorAdjust.Reset(false);
            }

            labelCMY.Text = ctmColorAdjust.GetFilterString();

            // 文字列が"0"ならば標準
            if (labelCMY.Text.Equals("0"))
            {
                // A filter string of "0" means the graph returned to neutral, so the NONE preset
                // is chosen.
                Int32 lIndex = ctmComboBoxMonoTorning.CtmGetSelectItem(enMonochromeTorningPreset.NONE);
                if (0 <= lIndex)
                {
                    ctmComboBoxMonoTorning.SelectedIndex = lIndex;
                }
            }
            else
            {
                if (reviewWindow != null)
                {
                    // Matches the capture RGB against the preset table; the first row with all
                    // three channels equal names the preset, and otherwise the capture's stored
                    // preset is used. In both branches only a positive index is applied.
                    MonoTornCalcData calcData = MONOTONE_CALC_DATAS
                        .Where(ex => (ex.R == reviewWindow.AdjustParam_forCaptReset.usMonochromeToneRed &&
                            ex.B == reviewWindow.AdjustParam_forCaptReset.usMonochromeToneBlue &&
                            ex.G == reviewWindow.AdjustParam_forCaptReset.usMonochromeToneGreen))
                        .FirstOrDefault();

                    if (calcData != null)
                    {
                        Int32 lIndex = ctmComboBoxMonoTorning.CtmGetSelectItem(calcData.preset);
                        if (0 < lIndex)
                        {
                            ctmComboBoxMonoTorning.SelectedIndex = lIndex;
                        }
                    }
                    else
                    {
                        Int32 lIndex = ctmComboBoxMonoTorning.CtmGetSelectItem(reviewWindow.AdjustParam_forCaptReset.eMonochromeTonePreset);
                        if (0 < lIndex)
                        {
                            ctmComboBoxMonoTorning.SelectedIndex = lIndex;
                        }
                    }
                   
                }
    
            }

            // 標準（リセットしてから再適用）、一括設定画面の場合は、標準化トーンを選択
            if ((Ui.Common.CommonPreference.eResetMode == Ui.Common.EPaletteReset.E_PALETTE_RESET_0_RESET) ||
                (m_batchSetting == true))
            {
                // In 0_RESET mode or batch setting, the NONE preset and a zero slider override
                // whatever was selected above. In CAMERA mode with reviewWindow, only the slider
                // takes the capture value.
                Int32 lIndex = ctmComboBoxMonoTorning.CtmGetSelectItem(enMonochromeTorningPreset.NONE);
                if (0 <= lIndex)
                {
                    ctmComboBoxMonoTorning.SelectedIndex = lIndex;
                }
                ctmAdjSliderToning.ctmMultiSlider.SliderValue = 0;
            }
            else if (Ui.Common.CommonPreference.eResetMode == Ui.Common.EPaletteReset.E_PALETTE_RESET_CAMERA && reviewWindow != null)
            {
                // ここカスタマイズなし画面の場合は分からず撮影画像の値を使うしかない
                ctmAdjSliderToning.ctmMultiSlider.SliderValue = reviewWindow.AdjustParam_forCaptReset.srMonochromeToneEffectSlider.slNum;
            }
        }
        #endregion

        /// <summary>
        /// ハンドル変更イベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void HandleValueChanged(object sender, System.EventArgs e)
        {
            // Runs for every graph change. When m_bCmbBoxChanged is false, the change is taken as
            // a user edit: the current gains are saved as the custom parameters, the combo moves
            // to USER, and ChangeSliderEnable then disables and zeroes the slider.
            labelCMY.Text = ctmColorAdjust.GetFilterString();

            // カラーから変更した場合
            if (m_bCmbBoxChanged == false)
            {
                // 保存されるようにする
                ctmComboBoxMonoTorning.setMonoTorningSettingCustumParam(ctmColorAdjust.RGB);

                // コンボボックスを替える
                Int32 lIndex = ctmComboBoxMonoTorning.CtmGetSelectItem(enMonochromeTorningPreset.USER);
                if (0 <= lIndex)
                {
                    ctmComboBoxMonoTorning.SelectedIndex = lIndex;
                }
            }

            // カラーグラフ変更可否判定
            ChangeSliderEnable();
            return;
        }

        /// <summary>
        /// When getMonoTorningSettingParam returns null for the selected preset, the graph is
        /// recomputed and no callback runs. Otherwise the graph is recomputed and the preset's enum
        /// value is sent through both callbacks under the combo's Id, which the AdjustParam setter
        /// assigns.
        /// </summary>
        private void cmbBoxMonoSettings_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            FColorFloat colorUser =
                ctmComboBoxMonoTorning.getMonoTorningSettingParam(
                    ctmComboBoxMonoTorning.CtmSelectedItemValue<enMonochromeTorningPreset>());

            // USERn設定じゃないとき
            if (colorUser == null)
            {
                sliderValueCalcu();
                // カラーグラフ変更可否判定
                ChangeSliderEnable();
                return;
            }

            m_bCmbBoxChanged = true;
            sliderValueCalcu();
            m_bCmbBoxChanged = false;

            // The param is disposed right after both callbacks return, so they must not keep it.
            AdjustChangeParam param = new AdjustChangeParam();
            // USER8は代表値。
            param.iValue = (int)ctmComboBoxMonoTorning.CtmSelectedItemValue<enMonochromeTorningPreset>();
            EAdjustmentParameters id = ctmComboBoxMonoTorning.Id;
            CbPaletteParam?.Invoke(id, param);
            CbPaletteParamBatch?.Invoke(id, param);

            param.Dispose();

            // カラーグラフ変更可否判定
            ChangeSliderEnable();
            return;
        }

        /// <summary>
        /// タブコントロール値を返す
        /// </summary>
        public override System.Windows.Forms.Control TailControl
        {
            // Open returns HeadControl; closed returns btnReset.
            get
            {
                if (PanelViewStatus == true)
                {
                    return this.HeadControl;
                }
                else
                {
                    return btnReset;
                }
            }
        }

        /// <summary>
        /// If min, step and max are all zero, no range has been set and nothing changes. If both
        /// the selection and the lookup for NONE are -1, they compare equal and the slider is
        /// disabled as well.
        /// </summary>
        private void ChangeSliderEnable()
        {
            // スライダー範囲が未設定の場合、処理を実施しない
            if (ctmAdjSliderToning.ctmMultiSlider.SliderMin != 0 || ctmAdjSliderToning.ctmMultiSlider.SliderStep != 0 || ctmAdjSliderToning.ctmMultiSlider.SliderMax != 0)
            {
                if (ctmComboBoxMonoTorning.SelectedIndex.Equals(ctmComboBoxMonoTorning.CtmGetSelectItem(enMonochromeTorningPreset.NONE)) ||
                ctmComboBoxMonoTorning.SelectedIndex.Equals(ctmComboBoxMonoTorning.CtmGetSelectItem(enMonochromeTorningPreset.USER)))
                {
                    ctmAdjSliderToning.Enabled = false;
                    ctmAdjSliderToning.ctmMultiSlider.SliderValue = 0;
                }
                else
                {
                    ctmAdjSliderToning.Enabled = true;
                }
            }
        }

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Disposes the designer components when present, then the base palette.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// フォーム デザイナでは、このメソッドを使用します。
        /// このメソッドの内容をコード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(MonoTorningPanel));
            this.ctmColorAdjust = new LanveNor.Ui.UiParts.CtmColorAdjust();
            this.btnReset = new LanveNor.Ui.Control.CtmCmnButton();
            this.labelCMY = new System.Windows.Forms.Label();
            this.ctmComboBoxMonoTorning = new UiParts.CtmCmbMonoTorning();
            this.ctmAdjSliderToning = new LanveNor.Ui.UiParts.CtmAdjustSlider();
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
            // LblPaletteTilete
            // 
            this.LblPaletteTilete.ForeColor = System.Drawing.Color.White;
            this.LblPaletteTilete.TabIndex = 1;
            this.LblPaletteTilete.Text = "E_STR_ADJ_CB_TITLE";
            // 
            // ctmColorAdjust
            // 
            this.ctmColorAdjust.BackColor = System.Drawing.Color.Transparent;
            this.ctmColorAdjust.CbPaletteParam = null;
            this.ctmColorAdjust.CbPaletteParamBatch = null;
            this.ctmColorAdjust.Font = new System.Drawing.Font("MS UI Gothic", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.ctmColorAdjust.Id = default(EAdjustmentParameters);
            this.ctmColorAdjust.Location = new System.Drawing.Point(122, 97);
            this.ctmColorAdjust.Name = "ctmColorAdjust";
            this.ctmColorAdjust.Size = new System.Drawing.Size(98, 98);
            this.ctmColorAdjust.TabIndex = 4;
            this.ctmColorAdjust.usColorAdjustBlueMax = ((ushort)(0));
            this.ctmColorAdjust.usColorAdjustBlueMin = ((ushort)(0));
            this.ctmColorAdjust.usColorAdjustCaptResetBlue = ((ushort)(0));
            this.ctmColorAdjust.usColorAdjustCaptResetGreen = ((ushort)(0));
            this.ctmColorAdjust.usColorAdjustCaptResetRed = ((ushort)(0));
            this.ctmColorAdjust.usColorAdjustGreenMax = ((ushort)(0));
            this.ctmColorAdjust.usColorAdjustGreenMin = ((ushort)(0));
            this.ctmColorAdjust.usColorAdjustRedMax = ((ushort)(0));
            this.ctmColorAdjust.usColorAdjustRedMin = ((ushort)(0));
            this.ctmColorAdjust.EnableColorMixing = false;
            // 
            // btnReset
            // 
            this.btnReset.BackColor = System.Drawing.Color.Transparent;
            this.btnReset.bSeton = false;
            this.btnReset.clickImage = ((System.Drawing.Image)(resources.GetObject("btnReset.clickImage")));
            this.btnReset.ePicerMode = E_SELF_ADJ.E_SELF_ADJ_NONE;
            this.btnReset.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnReset.Font = new System.Drawing.Font("MS UI Gothic", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btnReset.ForeColor = System.Drawing.Color.White;
            this.btnReset.Location = new System.Drawing.Point(11, 172);
            this.btnReset.Name = "btnReset";
            this.btnReset.nonactive = ((System.Drawing.Image)(resources.GetObject("btnReset.nonactive")));
            this.btnReset.onrolloverImage = ((System.Drawing.Image)(resources.GetObject("btnReset.onrolloverImage")));
            this.btnReset.onStayImage = ((System.Drawing.Image)(resources.GetObject("btnReset.onStayImage")));
            this.btnReset.rolloverImage = ((System.Drawing.Image)(resources.GetObject("btnReset.rolloverImage")));
            this.btnReset.Size = new System.Drawing.Size(108, 24);
            this.btnReset.stayImage = ((System.Drawing.Image)(resources.GetObject("btnReset.stayImage")));
            this.btnReset.Tab = false;
            this.btnReset.TabIndex = 6;
            this.btnReset.Text = "E_STR_ADJ_BASECOL_RESET";
            this.btnReset.ticked = false;
            this.btnReset.ToneDown = false;
            this.btnReset.Universal = true;
            this.btnReset.UseVisualStyleBackColor = false;
            this.btnReset.Click += new System.EventHandler(this.btnReset_Click);
            // 
            // labelCMY
            // 
            this.labelCMY.Font = new System.Drawing.Font("MS UI Gothic", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.labelCMY.ForeColor = System.Drawing.Color.White;
            this.labelCMY.Location = new System.Drawing.Point(10, 152);
            this.labelCMY.Name = "labelCMY";
            this.labelCMY.Size = new System.Drawing.Size(109, 15);
            this.labelCMY.TabIndex = 5;
            this.labelCMY.Text = "0";
            this.labelCMY.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // ctmComboBoxMonoTorning
            // 
            this.ctmComboBoxMonoTorning.AllLineDisp = true;
            this.ctmComboBoxMonoTorning.BackColor = System.Drawing.Color.Transparent;
            this.ctmComboBoxMonoTorning.CbPaletteParam = null;
            this.ctmComboBoxMonoTorning.CbPaletteParamBatch = null;
            this.ctmComboBoxMonoTorning.DropDownLines = 1;
            this.ctmComboBoxMonoTorning.eIconSize = Ui.Common.ECharIconSize.E_CHARICON_SIZE_NORMAL;
            this.ctmComboBoxMonoTorning.Font = new System.Drawing.Font("Verdana", 7F);
            this.ctmComboBoxMonoTorning.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.ctmComboBoxMonoTorning.IconSizeFix = true;
            this.ctmComboBoxMonoTorning.Id = default(EAdjustmentParameters);
            this.ctmComboBoxMonoTorning.Location = new System.Drawing.Point(10, 33);
            this.ctmComboBoxMonoTorning.Name = "cmbBoxMonoSettings";
            this.ctmComboBoxMonoTorning.SelectedIndex = -1;
            this.ctmComboBoxMonoTorning.SelectedItem = null;
            this.ctmComboBoxMonoTorning.SelectedText = "E_STR_ADJ_TORNING_PRESET_BW";
            this.ctmComboBoxMonoTorning.Size = new System.Drawing.Size(218, 26);
            this.ctmComboBoxMonoTorning.TabIndex = 2;
            this.ctmComboBoxMonoTorning.SelectedIndexChanged += new System.EventHandler(this.cmbBoxMonoSettings_SelectedIndexChanged);
            // 
            // ctmAdjSliderToning
            // 
            this.ctmAdjSliderToning.AutoSize = true;
            this.ctmAdjSliderToning.BackColor = System.Drawing.Color.Transparent;
            this.ctmAdjSliderToning.CbPaletteParam = null;
            this.ctmAdjSliderToning.CbPaletteParamBatch = null;
            this.ctmAdjSliderToning.Den = 0;
            // 演算係数は入力値のまま保存したいので調整値パラメータをそのまま入れる
            this.ctmAdjSliderToning.Id = EAdjustmentParameters.E_FID_srMonochromeToneEffectSlider;
            this.ctmAdjSliderToning.Location = new System.Drawing.Point(17, 53);
            this.ctmAdjSliderToning.Name = "ctmAdjSliderToning";
            this.ctmAdjSliderToning.Size = new System.Drawing.Size(212, 37);
            this.ctmAdjSliderToning.TabIndex = 3;
            // 
            // MonoTorningPanel
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.Controls.Add(this.ctmComboBoxMonoTorning);
            this.Controls.Add(this.labelCMY);
            this.Controls.Add(this.btnReset);
            this.Controls.Add(this.ctmColorAdjust);
            this.Controls.Add(this.ctmAdjSliderToning);
            this.eProcessMode = Ui.AdustPalette.EPaletteProcessMode.E_PROCESS_MODE_MONO;
            this.Name = "MonoTorningPanel";
            this.Size = new System.Drawing.Size(236, 182);
            this.Controls.SetChildIndex(this.ctmColorAdjust, 0);
            this.Controls.SetChildIndex(this.btnReset, 0);
            this.Controls.SetChildIndex(this.LblPaletteTilete, 0);
            this.Controls.SetChildIndex(this.BtnPaletteOpen, 0);
            this.Controls.SetChildIndex(this.labelCMY, 0);
            this.Controls.SetChildIndex(this.ctmComboBoxMonoTorning, 0);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #region コントロールデザイン
        private IContainer components;
        private CtmColorAdjust ctmColorAdjust;
        private CtmCmnButton btnReset;
        private Label labelCMY;
        /// <summary>
        /// Named cmbBoxMonoSettings in the designer, which matches its SelectedIndexChanged
        /// handler.
        /// </summary>
        private UiParts.CtmCmbMonoTorning ctmComboBoxMonoTorning;
        private UiParts.CtmAdjustSlider ctmAdjSliderToning;
        #endregion
    }
}
