/*
 * Monochrome total-adjustment palette built on TotalAdjustPanelBase. CapabilityData copies each
 * slider's max, min and step from the monochrome capability values and sets up the spuit button.
 * AdjustParam loads exposure, contrast, shadow, sharpness, highlight and X3 fill-light values,
 * enabling each slider only when its field is flagged present and enabling the whole panel when at
 * least one item is. The sharpness and X3 fill-light sliders get custom tooltips: tp is attached
 * to them and their children, but its Popup is always cancelled, and the handler instead creates
 * showTp only while the cursor is inside a precomputed rectangle. Mouse enter and leave handlers
 * dispose showTp as the cursor moves away or to the other slider, and both tooltips are disposed
 * when the handle is destroyed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;

using LanveNor.Common;
using LanveNor.Manager.PreferenceManager;
using LanveNor.Ui.Control;
using LanveNor.Ui.AdustPalette;

namespace LanveNor.Ui.Forms
{
    /// <summary>
    /// 各プロパティの説明は親クラスTotalAdjustPanelBase.csを参照してください
    /// </summary>
    public class MonoTotalAdjustPanel : TotalAdjustPanelBase
    {
        #region ToolTips

        // カスタムツールチップ
        private ToolTip tp;
        /// <summary>
        /// Tooltip actually shown to the user; at most one exists at a time, created in tp_Popup
        /// and disposed by the mouse handlers or on handle destruction.
        /// </summary>
        private ToolTip showTp;
        // 選択範囲
        private Rectangle tpDispAreaRectSharp;
        /// <summary>
        /// Hit rectangles in each slider's client coordinates; tp_Popup shows text only when the
        /// cursor falls inside one of them.
        /// </summary>
        private Rectangle tpDispAreaRectFill;
        /// <summary>
        /// Flags recording which slider's text showTp currently carries, so entering the other
        /// slider knows to remove it.
        /// </summary>
        private bool isSharpNessToolTipDisp;
        private bool isX3FillLightToolTipDisp;
        // ツールチップ文字列
        private StringTxtData txtDataSharp;
        /// <summary>
        /// Text fetched once in the constructor and reused for every SetToolTip and Show call.
        /// </summary>
        private StringTxtData txtDataFill;

        #endregion ToolTips
        /// <summary>
        /// モノトーン画像補正全般設定処理の画面構築　デザインツール用
        ///関連をもつコントロールは不要
        /// </summary>
        public MonoTotalAdjustPanel()
        {
            // InitializeComponent must run first, because the rectangles below read the positions
            // and sizes of the slider buttons it lays out.
            InitializeComponent();

            // The rectangle starts at ctmMultiSlider's location and spans from ctmButtonL's left
            // edge to ctmButtonR's right edge, with ctmButtonR's height; for example ctmButtonL at
            // X 0 and ctmButtonR at X 180 with width 20 give width 200. It is computed once, so
            // later layout changes are not reflected.
            this.tpDispAreaRectSharp = new Rectangle(
                new Point(mltSliderSharpness.ctmMultiSlider.Location.X, mltSliderSharpness.ctmMultiSlider.Location.Y),
                new Size(
                    this.mltSliderSharpness.ctmMultiSlider.ctmButtonR.Location.X + this.mltSliderSharpness.ctmMultiSlider.ctmButtonR.Width - this.mltSliderSharpness.ctmMultiSlider.ctmButtonL.Location.X,
                    this.mltSliderSharpness.ctmMultiSlider.ctmButtonR.Height));

            // The message key is the enum member's name, passed as a string.
            this.txtDataSharp = Utilities.Utility.getStringTxt(StringTextEnums.E_STR_MSG_COLOR_ADJUST_MONO_B_ADJ_SHARPNESS.ToString());
            this.tpDispAreaRectFill = new Rectangle(
                new Point(this.mltSliderX3FillLight.ctmMultiSlider.Location.X, this.mltSliderX3FillLight.ctmMultiSlider.Location.Y),
                new Size(
                    this.mltSliderX3FillLight.ctmMultiSlider.ctmButtonR.Location.X + this.mltSliderX3FillLight.ctmMultiSlider.ctmButtonR.Width - this.mltSliderX3FillLight.ctmMultiSlider.ctmButtonL.Location.X,
                    this.mltSliderX3FillLight.ctmMultiSlider.ctmButtonR.Height));

            this.txtDataFill = Utilities.Utility.getStringTxt(StringTextEnums.E_STR_MSG_COLOR_ADJUST_MONO_B_ADJ_FILL_LIGHT.ToString());

            // Called after both text fields are set, since InitToolTips reads their Text.
            InitToolTips();
            // Enter and leave are hooked on the slider itself, on each direct child and, for a
            // CtmMultiSlider child, on each of its children. The mouse events fire per control, so
            // crossing from one child to another raises Leave on the first. This set must match
            // the controls given the tooltip in InitToolTips.
            this.mltSliderSharpness.MouseLeave += new EventHandler(this.ctl_SharpNessMouseLeave);
            this.mltSliderSharpness.MouseEnter += new EventHandler(this.ctl_SharpNessMouseEnter);
            for (int i = 0; i < this.mltSliderSharpness.Controls.Count; i++)
            {
                if (this.mltSliderSharpness.Controls[i] is CtmMultiSlider)
                {
                    for (int j = 0; j < this.mltSliderSharpness.Controls[i].Controls.Count; j++)
                    {
                        this.mltSliderSharpness.Controls[i].Controls[j].MouseLeave += new EventHandler(this.ctl_SharpNessMouseLeave);
                        this.mltSliderSharpness.Controls[i].Controls[j].MouseEnter += new EventHandler(this.ctl_SharpNessMouseEnter);
                    }
                }
                this.mltSliderSharpness.Controls[i].MouseLeave += new EventHandler(this.ctl_SharpNessMouseLeave);
                this.mltSliderSharpness.Controls[i].MouseEnter += new EventHandler(this.ctl_SharpNessMouseEnter);
            }
            // Same two-level hookup for the X3 fill-light slider, with its own handlers.
            this.mltSliderX3FillLight.MouseLeave += new EventHandler(this.ctl_X3FillLightMouseLeave);
            this.mltSliderX3FillLight.MouseEnter += new EventHandler(this.ctl_X3FillLightMouseEnter);
            for (int i = 0; i < this.mltSliderX3FillLight.Controls.Count; i++)
            {
                if (this.mltSliderX3FillLight.Controls[i] is CtmMultiSlider)
                {
                    for (int j = 0; j < this.mltSliderX3FillLight.Controls[i].Controls.Count; j++)
                    {
                        this.mltSliderX3FillLight.Controls[i].Controls[j].MouseLeave += new EventHandler(this.ctl_X3FillLightMouseLeave);
                        this.mltSliderX3FillLight.Controls[i].Controls[j].MouseEnter += new EventHandler(this.ctl_X3FillLightMouseEnter);
                    }
                }
                this.mltSliderX3FillLight.Controls[i].MouseLeave += new EventHandler(this.ctl_X3FillLightMouseLeave);
                this.mltSliderX3FillLight.Controls[i].MouseEnter += new EventHandler(this.ctl_X3FillLightMouseEnter);
            }

            // Both tooltips are released here when the window handle goes away.
            this.HandleDestroyed += new EventHandler(MonoTotalAdjustPanel_HandleDestroyed);
        }

        /// <summary>
        /// Batch flag written only through batchSetting.
        /// </summary>
        public bool m_batchSetting;

        /// <summary>
        /// バッチ処理設定切替
        /// </summary>
        public bool batchSetting
        {
            set
            {
                // Any assignment, true or false, stores the flag, copies it to the base setting
                // and runs reFormat, which removes btnSpuit from this panel's controls.
                this.m_batchSetting = value;
                this.setting = value;
                this.reFormat();
            }
        }

        /// <summary>
        /// バッチ処理設定切替
        /// バッチ処理時（Setting=true）に不要なコントロールを非表示に
        /// </summary>
        public void reFormat()
        {
            //スポイト
            this.Controls.Remove(this.btnSpuit);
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
                    // Only each capability value's numerator slNum is used for the range; the
                    // slider denominators are set later from AdjustParam.
                    this.mltSliderExposure.ctmMultiSlider.SliderMax = value.srExposureMonochromeMax.slNum;
                    this.mltSliderExposure.ctmMultiSlider.SliderMin = value.srExposureMonochromeMin.slNum;
                    this.mltSliderExposure.ctmMultiSlider.SliderStep = value.srExposureMonochromeStep.slNum;

                    this.mltSliderContrast.ctmMultiSlider.SliderMax = value.srContrastMonochromeMax.slNum;
                    this.mltSliderContrast.ctmMultiSlider.SliderMin = value.srContrastMonochromeMin.slNum;
                    this.mltSliderContrast.ctmMultiSlider.SliderStep = value.srContrastMonochromeStep.slNum;

                    this.mltSliderShadow.ctmMultiSlider.SliderMax = value.srShadowMonochromeMax.slNum;
                    this.mltSliderShadow.ctmMultiSlider.SliderMin = value.srShadowMonochromeMin.slNum;
                    this.mltSliderShadow.ctmMultiSlider.SliderStep = value.srShadowMonochromeStep.slNum;

                    this.mltSliderSharpness.ctmMultiSlider.SliderMax = value.srSharpnessMonochromeMax.slNum;
                    this.mltSliderSharpness.ctmMultiSlider.SliderMin = value.srSharpnessMonochromeMin.slNum;
                    this.mltSliderSharpness.ctmMultiSlider.SliderStep = value.srSharpnessMonochromeStep.slNum;

                    this.mltSliderHighlight.ctmMultiSlider.SliderMax = value.srHighlightMonochromeMax.slNum;
                    this.mltSliderHighlight.ctmMultiSlider.SliderMin = value.srHighlightMonochromeMin.slNum;
                    this.mltSliderHighlight.ctmMultiSlider.SliderStep = value.srHighlightMonochromeStep.slNum;

                    this.mltSliderX3FillLight.ctmMultiSlider.SliderMax = value.srX3FillLightMonochromeMax.slNum;
                    this.mltSliderX3FillLight.ctmMultiSlider.SliderMin = value.srX3FillLightMonochromeMin.slNum;
                    this.mltSliderX3FillLight.ctmMultiSlider.SliderStep = value.srX3FillLightMonochromeStep.slNum;

                    // When IsIsSpecialUiEnableEx is false, the button's Enabled follows the
                    // capability; otherwise Enabled is left as it is, while IsIsSpecialUiEnable
                    // below is always updated.
                    if (btnSpuit.IsIsSpecialUiEnableEx == false)
                    {
                        btnSpuit.Enabled = value.IsSpecialUiBwExposure();   //230_30以降のDLLが対応した機能
                    }
                    btnSpuit.IsIsSpecialUiEnable = value.IsSpecialUiBwExposure();
                    // Runs after all ranges are set, so the view refresh sees the new limits.
                    paletteViewChange();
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
                    // Becomes true once any field is present, and decides the panel's Enabled
                    // state at the end.
                    Boolean anyItem = false;

                    // The assignment inside the condition sets the slider's Enabled to the field's
                    // presence in the original parameters. The body loads the slider only when the
                    // field is present: the denominator, then the numerator as the slider value,
                    // then the field Id. An absent field leaves the slider disabled with its old
                    // value.
                    if (this.mltSliderExposure.Enabled = Manager.ImageProcessingManager.SetAdjustmentParameters.IsFieldPresentsOrg(value, EAdjustmentParameters.E_FID_srExposureMonochrome))
                    {
                        this.mltSliderExposure.Den = value.srExposureMonochrome.slDen;
                        this.mltSliderExposure.ctmMultiSlider.SliderValue = value.srExposureMonochrome.slNum;
                        this.mltSliderExposure.Id = EAdjustmentParameters.E_FID_srExposureMonochrome;
                        anyItem = true;
                    }

                    if (this.mltSliderContrast.Enabled = Manager.ImageProcessingManager.SetAdjustmentParameters.IsFieldPresentsOrg(value, EAdjustmentParameters.E_FID_srContrastMonochrome))
                    {
                        this.mltSliderContrast.Den = value.srContrastMonochrome.slDen;
                        this.mltSliderContrast.ctmMultiSlider.SliderValue = value.srContrastMonochrome.slNum;
                        this.mltSliderContrast.Id = EAdjustmentParameters.E_FID_srContrastMonochrome;
                        anyItem = true;
                    }

                    if (this.mltSliderShadow.Enabled = Manager.ImageProcessingManager.SetAdjustmentParameters.IsFieldPresentsOrg(value, EAdjustmentParameters.E_FID_srShadowMonochrome))
                    {
                        this.mltSliderShadow.Den = value.srShadowMonochrome.slDen;
                        this.mltSliderShadow.ctmMultiSlider.SliderValue = value.srShadowMonochrome.slNum;
                        this.mltSliderShadow.Id = EAdjustmentParameters.E_FID_srShadowMonochrome;
                        anyItem = true;
                    }

                    // Saturation is always disabled in the monochrome panel and never loaded, so
                    // it never counts toward anyItem.
                    this.mltSliderSaturation.Enabled = false;
                    if (this.mltSliderSharpness.Enabled = Manager.ImageProcessingManager.SetAdjustmentParameters.IsFieldPresentsOrg(value, EAdjustmentParameters.E_FID_srSharpnessMonochrome))
                    {
                        this.mltSliderSharpness.Den = value.srSharpnessMonochrome.slDen;
                        this.mltSliderSharpness.ctmMultiSlider.SliderValue = value.srSharpnessMonochrome.slNum;
                        this.mltSliderSharpness.Id = EAdjustmentParameters.E_FID_srSharpnessMonochrome;
                        anyItem = true;
                    }

                    if (this.mltSliderHighlight.Enabled = Manager.ImageProcessingManager.SetAdjustmentParameters.IsFieldPresentsOrg(value, EAdjustmentParameters.E_FID_srHighlightMonochrome))
                    {
                        this.mltSliderHighlight.Den = value.srHighlightMonochrome.slDen;
                        this.mltSliderHighlight.ctmMultiSlider.SliderValue = value.srHighlightMonochrome.slNum;
                        this.mltSliderHighlight.Id = EAdjustmentParameters.E_FID_srHighlightMonochrome;
                        anyItem = true;
                    }

                    if (this.mltSliderX3FillLight.Enabled = Manager.ImageProcessingManager.SetAdjustmentParameters.IsFieldPresentsOrg(value, EAdjustmentParameters.E_FID_srX3FillLightMonochrome))
                    {
                        this.mltSliderX3FillLight.Den = value.srX3FillLightMonochrome.slDen;
                        this.mltSliderX3FillLight.ctmMultiSlider.SliderValue = value.srX3FillLightMonochrome.slNum;
                        this.mltSliderX3FillLight.Id = EAdjustmentParameters.E_FID_srX3FillLightMonochrome;
                        anyItem = true;
                    }

                    // When isChkHlp_Enable returns false, the checkbox is disabled and unchecked
                    // whatever the parameters say, and it does not count toward anyItem. Otherwise
                    // its Enabled follows the field's presence, and Checked is loaded only when
                    // the field is present.
                    if (isChkHlp_Enable() == false)
                    {
                        this.chkHlp.Enabled = false;
                        this.chkHlp.Checked = false;
                    }
                    else if (this.chkHlp.Enabled = Manager.ImageProcessingManager.SetAdjustmentParameters.IsFieldPresentsOrg(value, EAdjustmentParameters.E_FID_bMonochromeHPCorrectionSwitch))
                    {
                        this.chkHlp.Checked = value.bMonochromeHPCorrectionSwitch;  //ハイライト・ポイント補正=オン・オフ
                        this.eCkbHlpId = EAdjustmentParameters.E_FID_bMonochromeHPCorrectionSwitch;
                        anyItem = true;
                    }

                    // For example, if only contrast is present, the panel is enabled with only the
                    // contrast slider active; if nothing is present the whole panel is disabled.
                    this.Enabled = anyItem;
                    paletteViewChange();
                    this.Invalidate();
                }
                catch (Exception ex)
                {
                    ;
                }
            }
        }

        #region ToolTips

        /// <summary>
        /// 初期化
        /// </summary>
        public void InitToolTips()
        {
            // InitToolTips may run more than once; the previous tp is switched off and disposed
            // before a new one replaces it, which also drops the Popup handler on the old
            // instance.
            if (this.tp != null)
            {
                this.tp.Active = false;
                this.tp.Dispose();
                this.tp = null;
            }
            // コンスタクタで生成するとなぜか左上から表示されるので初期化の際に生成する
            this.tp = new ToolTip();
            // Delays are in milliseconds; InitialDelay sets how long the cursor must rest on a
            // registered control before tp_Popup is raised.
            this.tp.InitialDelay = 1000;        // マウスが乗ってからツールチップを表示するまでの時間
            this.tp.ReshowDelay = 1000;         // ツールチップの表示を周りに切り替える時間
            this.tp.AutoPopDelay = 10000;        // ツールチップの表示持続時間
            this.tp.ShowAlways = false;         // ウィンドウが非アクティブ時は表示しない
            // tp never draws anything, because tp_Popup cancels every popup; it serves only to
            // raise the Popup event over the registered controls.
            this.tp.OwnerDraw = true;
            this.tp.Popup += new PopupEventHandler(this.tp_Popup);
            // The slider, its direct children and the children of a CtmMultiSlider child all get
            // the same text, matching the controls hooked in the constructor.
            this.tp.SetToolTip(mltSliderSharpness, txtDataSharp.Text);
            for (int i = 0; i < this.mltSliderSharpness.Controls.Count; i++)
            {
                if (this.mltSliderSharpness.Controls[i] is CtmMultiSlider)
                {
                    for (int j = 0; j < this.mltSliderSharpness.Controls[i].Controls.Count; j++)
                    {
                        this.tp.SetToolTip(this.mltSliderSharpness.Controls[i].Controls[j], txtDataSharp.Text);
                    }
                }
                this.tp.SetToolTip(this.mltSliderSharpness.Controls[i], txtDataSharp.Text);
            }
            this.tp.SetToolTip(mltSliderX3FillLight, txtDataFill.Text);
            for (int i = 0; i < this.mltSliderX3FillLight.Controls.Count; i++)
            {
                if (this.mltSliderX3FillLight.Controls[i] is CtmMultiSlider)
                {
                    for (int j = 0; j < this.mltSliderX3FillLight.Controls[i].Controls.Count; j++)
                    {
                        this.tp.SetToolTip(this.mltSliderX3FillLight.Controls[i].Controls[j], txtDataFill.Text);
                    }
                }
                this.tp.SetToolTip(this.mltSliderX3FillLight.Controls[i], txtDataFill.Text);
            }

            // Both display flags are cleared; showTp itself is not touched here.
            this.isSharpNessToolTipDisp = false;
            this.isX3FillLightToolTipDisp = false;
        }

        /// <summary>
        /// ToolTip開始
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tp_Popup(object sender, PopupEventArgs e)
        {
            // Popupを常に表示させない
            e.Cancel = true;

            // 表示させる文字列の所のみ表示させる
            System.Drawing.Point mostPoint = this.mltSliderSharpness.PointToClient(Cursor.Position);
            // The cursor is converted to each slider's client coordinates, the same space in which
            // the hit rectangles were built.
            System.Drawing.Point mfPoint = this.mltSliderX3FillLight.PointToClient(Cursor.Position);

            // The showTp == null test keeps to a single visible tooltip: while one is held,
            // further popups create nothing until a leave or enter handler disposes it.
            if (this.tpDispAreaRectSharp.Contains(new Point(mostPoint.X, mostPoint.Y)) && this.showTp == null)
            {
                // シャープネス範囲内
                this.showTp = new ToolTip();
                // Shown 20 pixels below the cursor for 10000 milliseconds, and the flags record
                // that the sharpness text is up.
                this.showTp.Show(this.txtDataSharp.Text, this.mltSliderSharpness, mostPoint.X, (mostPoint.Y + 20), 10000);
                isSharpNessToolTipDisp = true;
                isX3FillLightToolTipDisp = false;
            }
            // If the sharpness branch just ran, showTp is no longer null, so at most one of the
            // two branches creates a tooltip per popup.
            if (this.tpDispAreaRectFill.Contains(new Point(mfPoint.X, mfPoint.Y)) && this.showTp == null)
            {
                // X3フィルライト範囲内
                this.showTp = new ToolTip();
                this.showTp.Show(this.txtDataFill.Text, this.mltSliderX3FillLight, mfPoint.X, (mfPoint.Y + 20), 10000);
                isSharpNessToolTipDisp = false;
                isX3FillLightToolTipDisp = true;
            }
        }

        #region イベント

        /// <summary>
        /// マウスカーソル離脱イベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ctl_SharpNessMouseLeave(object sender, EventArgs e)
        {
            // The cursor may leave one control but still be inside the sharpness rectangle, for
            // example when moving from one slider button to its neighbour; showTp is then kept. It
            // is hidden and disposed only once the cursor is outside.
            Point pt = this.mltSliderSharpness.PointToClient(Cursor.Position);

            if (!this.tpDispAreaRectSharp.Contains(new Point(pt.X, pt.Y)))
            {
                if (this.showTp != null)
                {
                    this.showTp.Hide((System.Windows.Forms.Control)sender);
                    this.showTp.Active = false;
                    this.showTp.Dispose();
                }
                this.showTp = null;
                isSharpNessToolTipDisp = false;
            }
            // tp is switched off and on again on every leave, whether or not showTp was removed.
            this.tp.Active = false;
            this.tp.Active = true;
        }
        /// <summary>
        /// マウスカーソル離脱イベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ctl_X3FillLightMouseLeave(object sender, EventArgs e)
        {
            Point pt = this.mltSliderX3FillLight.PointToClient(Cursor.Position);

            if (!tpDispAreaRectFill.Contains(new Point(pt.X, pt.Y)))
            {
                if (this.showTp != null)
                {
                    this.showTp.Hide((System.Windows.Forms.Control)sender);
                    this.showTp.Active = false;
                    this.showTp.Dispose();
                }
                this.showTp = null;
                isX3FillLightToolTipDisp = false;
            }
            this.tp.Active = false;
            this.tp.Active = true;
        }
        /// <summary>
        /// マウスカーソル侵入イベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ctl_SharpNessMouseEnter(object sender, EventArgs e)
        {
            // Entering the sharpness slider while the X3 fill-light text is showing removes that
            // tooltip so the two never overlap; a sharpness tooltip already showing is left alone.
            if (isX3FillLightToolTipDisp == true)
            {
                if (this.showTp != null)
                {
                    this.showTp.Hide((System.Windows.Forms.Control)sender);
                    this.showTp.Active = false;
                    this.showTp.Dispose();
                }
                this.showTp = null;
                isX3FillLightToolTipDisp = false;
            }
        }
        /// <summary>
        /// マウスカーソル侵入イベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ctl_X3FillLightMouseEnter(object sender, EventArgs e)
        {
            // Mirror of the sharpness enter handler: removes a sharpness tooltip still showing
            // when the cursor reaches the X3 fill-light slider.
            if (isSharpNessToolTipDisp == true)
            {
                if (this.showTp != null)
                {
                    this.showTp.Hide((System.Windows.Forms.Control)sender);
                    this.showTp.Active = false;
                    this.showTp.Dispose();
                }
                this.showTp = null;
                isSharpNessToolTipDisp = false;
            }
        }

        /// <summary> コントロールの削除処理が行われたときに発生します。 </summary>
        /// <param name="sender">イベント ソース。</param>
        /// <param name="e">イベント データ。</param>
        private void MonoTotalAdjustPanel_HandleDestroyed(object sender, EventArgs e)
        {
            // クライアント ハンドルを破棄します。
            if (showTp != null)
            {
                // Each field is set to null after disposal, so the null checks here skip anything
                // already released.
                this.showTp.Dispose();
                this.showTp = null;
            }
            if (tp != null)
            {
                this.tp.Dispose();
                this.tp = null;
            }
        }

        #endregion イベント

        #endregion ToolTips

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
            // The open button and its image are disposed whether disposing is true or false,
            // before the base class disposes itself.
            if (this.BtnPaletteOpen != null)
            {
                if (this.BtnPaletteOpen.Image != null)
                {
                    this.BtnPaletteOpen.Image.Dispose();
                }
                this.BtnPaletteOpen.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary> 
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MonoTotalAdjustPanel));
            this.SuspendLayout();
            // 
            // mltSliderExposure
            // 
            this.mltSliderExposure.Location = new System.Drawing.Point(16, 26);
            this.mltSliderExposure.TabIndex = 1;
            // 
            // mltSliderContrast
            // 
            this.mltSliderContrast.Location = new System.Drawing.Point(16, 63);
            this.mltSliderContrast.TabIndex = 2;
            // 
            // mltSliderShadow
            // 
            this.mltSliderShadow.Location = new System.Drawing.Point(16, 97);
            this.mltSliderShadow.TabIndex = 3;
            // 
            // mltSliderHighlight
            // 
            this.mltSliderHighlight.Location = new System.Drawing.Point(16, 132);
            this.mltSliderHighlight.TabIndex = 4;
            // 
            // mltSliderSharpness
            // 
            this.mltSliderSharpness.Location = new System.Drawing.Point(16, 202);
            this.mltSliderSharpness.TabIndex = 6;
            // 
            // mltSliderX3FillLight
            // 
            this.mltSliderX3FillLight.Location = new System.Drawing.Point(16, 236);
            this.mltSliderX3FillLight.TabIndex = 7;
            // 
            // btnSpuit
            // 
            this.btnSpuit.ePicerMode = LanveNor.Common.E_SELF_ADJ.E_SELF_ADJ_EXPOSURE_MONOCHROME;
            this.btnSpuit.TabStop = false;
            // 
            // btnTotalAdjustReset
            // 
            this.btnTotalAdjustReset.TabIndex = 8;
            this.btnTotalAdjustReset.FlatAppearance.BorderSize = 0;
            this.btnTotalAdjustReset.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.btnTotalAdjustReset.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnTotalAdjustReset.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnTotalAdjustReset.Location = new System.Drawing.Point(122, 274);
            // 
            // mltSliderSaturation
            // 
            this.mltSliderSaturation.Location = new System.Drawing.Point(16, 167);
            this.mltSliderSaturation.TabIndex = 5;
            // 
            // BtnPaletteOpen
            // 
            this.BtnPaletteOpen.FlatAppearance.BorderSize = 0;
            this.BtnPaletteOpen.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.BtnPaletteOpen.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.BtnPaletteOpen.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.BtnPaletteOpen.Image = ((System.Drawing.Image)(resources.GetObject("BtnPaletteOpen.Image")));
            // 
            // chkHlp
            // 
            this.chkHlp.TabIndex = 9;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.eProcessMode = LanveNor.Ui.AdustPalette.EPaletteProcessMode.E_PROCESS_MODE_MONO;
            this.Name = "MonoTotalAdjustPanel";
            this.Size = new System.Drawing.Size(239, 313);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion designer
    }
}
