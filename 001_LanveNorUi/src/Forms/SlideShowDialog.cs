/*
 * Shows a dialog for choosing a slideshow's transition, per-image duration and looping, and then
 * runs the slideshow over the list items passed in. The constructor restores the transition and
 * loop from the preference XML, and the Load handler fills the duration list and restores its
 * value. Start, or Enter through EnterKeyDown, copies the three choices into the SlideshowScreen
 * and saves them. It then runs that screen modally and closes the dialog once it returns.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using LanveNor.Common;
using LanveNor.Manager.PreferenceManager;
using LanveNor.Ui.Common;
using LanveNor.Ui.Control;
using LanveNor.Ui.UiParts;
using LanveNor.Ui.View;

namespace LanveNor.Ui.Forms
{
    /// <summary>
    /// SlideshowDialog
    /// </summary>
    public class SlideshowDialog : CtmDialog
    {
        /// <summary>
        /// スライドショーウィンドウ
        /// </summary>
        private LanveNor.SlideshowScreen m_slideshowScreen;

        /// <summary>
        /// Preference keys for the three settings; saveSlideshowDialogParameter writes the same
        /// paths by joining its own root with each suffix.
        /// </summary>
        private const string cstagSettingType = "SlideShow/Type";

        private const string cstagSettingDuration = "SlideShow/Duration";

        private const string cstagSettingLoop = "SlideShow/Loop";

        /// <summary>
        /// Holds designer components, which Dispose releases when disposing.
        /// </summary>
        private IContainer components;
        private CtmCheckBox ckbLoop;
        private CtmShadowLabel lblTransition;
        private CtmShadowLabel lblDuration;
        private CtmShadowLabel lblSeconds;
        private CtmCmnButton btnStart;
        private CtmCmnButton btnCancel;
        private CtmComboBox cmbDuration;
        private CtmComboBox cmbTransition;
        private CtmDialogPanelBase ctmDialogPanelBase;

        public SlideshowDialog(List<CtmListViewItem> clvList)
        {
            // Controls must exist before the combo is filled and the preferences are applied to
            // them.
            this.InitializeComponent();
            initialzeMinMaxControl();
            this.m_slideshowScreen = new LanveNor.SlideshowScreen(clvList);
            InitializeComponentSlideshowDialog();
            // Only the transition and loop are restored here; the duration waits for Load, because
            // its list is still empty at this point.
            getSlideshowDlgPreference();

            // タブ移動を無効にする
            foreach (System.Windows.Forms.Control ctrl in Controls)
            {
                // Applies only to the direct children in Controls, so none of them takes focus
                // through Tab.
                ctrl.TabIndex = 0;
                ctrl.TabStop = false;
            }
            // Enter takes the same path as clicking Start.
            EnterKeyDown += btnStart_Click;
        }

        /// <summary>
        /// トランジションのコンボボックスの初期化
        /// </summary>
        private void InitializeComponentSlideshowDialog()
        {
            // btnStart_Click casts the selected index to EmTransition, so the order of these calls
            // decides which transition each entry starts.
            this.cmbTransition.CtmAdd(ESlideshowWinType.E_SSDLG_WIN_TYPE_ZOOM, "E_STR_SSDLG_TYPE_ZOOM");
            this.cmbTransition.CtmAdd(ESlideshowWinType.E_SSDLG_WIN_TYPE_FADE, "E_STR_SSDLG_TYPE_FADE");
            this.cmbTransition.CtmAdd(ESlideshowWinType.E_SSDLG_WIN_TYPE_ROLL, "E_STR_SSDLG_TYPE_ROLL");
            this.cmbTransition.CtmAdd(ESlideshowWinType.E_SSDLG_WIN_TYPE_PAGE, "E_STR_SSDLG_TYPE_PAGE");
            this.cmbTransition.CtmAdd(ESlideshowWinType.E_SSDLG_WIN_TYPE_DIAMOND, "E_STR_SSDLG_TYPE_DIAMOND");
        }

        /// <summary>
        /// 設定を読み込む
        /// </summary>
        private void getSlideshowDlgPreference()
        {
            // ループ
            string loop = PreferenceManager.getSPhotoproXMLFileStringValue(cstagSettingLoop);

            // トランジション
            this.cmbTransition.SelectedIndex = this.cmbTransition.CtmGetSelectItem((ESlideshowWinType)PreferenceManager.getSPhotoproXMLFileIntValue(cstagSettingType));
            // ループ
            if (loop == "0")
                this.ckbLoop.Checked = false;
            else
                this.ckbLoop.Checked = true;
        }

        /// <summary>
        /// ループチェック変化イベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ckbLoop_CheckedChanged(object sender, CtmCheckBox.CheckBoxEventArgs e)
        {
        }

        /// <summary>
        /// ロード時の処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SlideshowDialog_Load(object sender, EventArgs e)
        {
            // スライドショー表示時間のプルダウンに値を登録する
            for (int i = 1; i <= 10; i++)
            {
                // Items are the strings "1" to "10", so index i holds the value i+1.
                cmbDuration.Items.Add(i.ToString());
            }
            // Selects by matching the stored string against those items, e.g. stored "5" selects
            // index 4.
            this.cmbDuration.SelectedItem = PreferenceManager.getSPhotoproXMLFileStringValue(cstagSettingDuration);
        }

        /// <summary>
        /// スタートボタンのクリックイベント
        /// </summary>
        private void btnStart_Click(object sender, EventArgs e)
        {
            // The dialog is hidden while the slideshow runs (the slideshow's ShowDialog disables it);
            // a disabled dialog would ignore Close() under Mono and never give back the browse window.
            this.Visible = false;

            // トランジション
            this.m_slideshowScreen.transition = (LanveNor.SlideshowScreen.EmTransition)this.cmbTransition.SelectedIndex;

            // 表示時間
            this.m_slideshowScreen.duration = this.cmbDuration.SelectedIndex + 1;

            // ループ
            this.m_slideshowScreen.loopCheck = this.ckbLoop.Checked;
            // Settings are saved before the modal slideshow runs, so they persist however that
            // screen ends.
            saveSlideshowDialogParameter();
            // Blocks until the slideshow closes; Close then ends this dialog as well.
            m_slideshowScreen.ShowDialog();
            Close();
        }

        /// <summary>
        /// キャンセルボタンをクリックした時のイベント
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Closes without saving, so the stored preferences stay as they were.
            Close();
        }

        /// <summary>
        /// パラメータを保存する
        /// </summary>
        private void saveSlideshowDialogParameter()
        {
            // Root joined with "Type", "Duration" and "Loop", which gives the same paths as the
            // cstag constants.
            const string cstagSettingCARoot = "SlideShow/";

            // トランジションの値を取得
            string pstrValue = this.cmbTransition.SelectedIndex.ToString();

            // XMLに保存
            PreferenceManager.setSPhotoproXMLFileValue(cstagSettingCARoot + "Type", pstrValue, true);

            // 表示時間の値を取得
            pstrValue = (string)this.cmbDuration.SelectedItem;

            // XMLに保存
            PreferenceManager.setSPhotoproXMLFileValue(cstagSettingCARoot + "Duration", pstrValue, true);

            // ループの値を取得
            pstrValue = Convert.ToString(Convert.ToInt32(this.ckbLoop.Checked));

            // XMLに保存
            PreferenceManager.setSPhotoproXMLFileValue(cstagSettingCARoot + "Loop", pstrValue, true);
        }

        /// <summary>
        /// Releases the designer components when disposing, then lets the base form clean up.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds and places the controls, wires the Start, Cancel, checkbox and Load handlers, and
        /// adds the background panel last.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(SlideshowDialog));
            this.cmbTransition = new CtmComboBox();
            this.cmbDuration = new CtmComboBox();
            this.btnCancel = new CtmCmnButton();
            this.btnStart = new CtmCmnButton();
            this.lblSeconds = new CtmShadowLabel();
            this.lblDuration = new CtmShadowLabel();
            this.lblTransition = new CtmShadowLabel();
            this.ckbLoop = new CtmCheckBox();
            this.ctmDialogPanelBase = new CtmDialogPanelBase();
            this.SuspendLayout();
            // 
            // cmbTransition
            // 
            this.cmbTransition.AllLineDisp = true;
            this.cmbTransition.BackColor = Color.Transparent;
            this.cmbTransition.CbPaletteParam = null;
            this.cmbTransition.CbPaletteParamBatch = null;
            this.cmbTransition.DropDownLines = 1;
            this.cmbTransition.eIconSize = ECharIconSize.E_CHARICON_SIZE_NORMAL;
            this.cmbTransition.Font = new Font("Verdana", 6.75F);
            this.cmbTransition.IconSizeFix = true;
            this.cmbTransition.Location = new Point(93, 20);
            this.cmbTransition.Name = "cmbTransition";
            this.cmbTransition.SelectedIndex = -1;
            this.cmbTransition.SelectedItem = null;
            this.cmbTransition.SelectedText = "ctmShadowLabel1";
            this.cmbTransition.Size = new Size(152, 21);
            this.cmbTransition.TabIndex = 2;
            // 
            // cmbDuration
            // 
            this.cmbDuration.AllLineDisp = true;
            this.cmbDuration.BackColor = Color.Transparent;
            this.cmbDuration.CbPaletteParam = null;
            this.cmbDuration.CbPaletteParamBatch = null;
            this.cmbDuration.DropDownLines = 1;
            this.cmbDuration.eIconSize = ECharIconSize.E_CHARICON_SIZE_NORMAL;
            this.cmbDuration.Font = new Font("Verdana", 6.75F);
            this.cmbDuration.IconSizeFix = true;
            this.cmbDuration.Location = new Point(93, 60);
            this.cmbDuration.Name = "cmbDuration";
            this.cmbDuration.SelectedIndex = -1;
            this.cmbDuration.SelectedItem = null;
            this.cmbDuration.SelectedText = "ctmShadowLabel1";
            this.cmbDuration.Size = new Size(152, 21);
            this.cmbDuration.TabIndex = 1;
            // 
            // btnCancel
            // 
            this.btnCancel.BackColor = Color.Transparent;
            this.btnCancel.bSeton = false;
            this.btnCancel.clickImage = (Image)resources.GetObject("btnCancel.clickImage");
            this.btnCancel.ePicerMode = E_SELF_ADJ.E_SELF_ADJ_NONE;
            this.btnCancel.FlatAppearance.BorderSize = 0;
            this.btnCancel.FlatAppearance.CheckedBackColor = Color.Transparent;
            this.btnCancel.FlatAppearance.MouseDownBackColor = Color.Transparent;
            this.btnCancel.FlatAppearance.MouseOverBackColor = Color.Transparent;
            this.btnCancel.FlatStyle = FlatStyle.Flat;
            this.btnCancel.ForeColor = Color.White;
            this.btnCancel.Location = new Point(159, 138);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.nonactive = (Image)resources.GetObject("btnCancel.nonactive");
            this.btnCancel.onrolloverImage = (Image)resources.GetObject("btnCancel.onrolloverImage");
            this.btnCancel.onStayImage = (Image)resources.GetObject("btnCancel.onStayImage");
            this.btnCancel.rolloverImage = (Image)resources.GetObject("btnCancel.rolloverImage");
            this.btnCancel.Size = new Size(100, 22);
            this.btnCancel.stayImage = (Image)resources.GetObject("btnCancel.stayImage");
            this.btnCancel.Tab = false;
            this.btnCancel.TabIndex = 0;
            this.btnCancel.TabStop = false;
            this.btnCancel.Text = "E_STR_SSDLG_CANCEL";
            this.btnCancel.ticked = false;
            this.btnCancel.ToneDown = false;
            this.btnCancel.Universal = true;
            this.btnCancel.UseVisualStyleBackColor = false;
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            // 
            // btnStart
            // 
            this.btnStart.BackColor = Color.Transparent;
            this.btnStart.bSeton = false;
            this.btnStart.clickImage = (Image)resources.GetObject("btnStart.clickImage");
            this.btnStart.ePicerMode = E_SELF_ADJ.E_SELF_ADJ_NONE;
            this.btnStart.FlatAppearance.BorderSize = 0;
            this.btnStart.FlatAppearance.CheckedBackColor = Color.Transparent;
            this.btnStart.FlatAppearance.MouseDownBackColor = Color.Transparent;
            this.btnStart.FlatAppearance.MouseOverBackColor = Color.Transparent;
            this.btnStart.FlatStyle = FlatStyle.Flat;
            this.btnStart.ForeColor = Color.White;
            this.btnStart.Location = new Point(39, 138);
            this.btnStart.Name = "btnStart";
            this.btnStart.nonactive = (Image)resources.GetObject("btnStart.nonactive");
            this.btnStart.onrolloverImage = (Image)resources.GetObject("btnStart.onrolloverImage");
            this.btnStart.onStayImage = (Image)resources.GetObject("btnStart.onStayImage");
            this.btnStart.rolloverImage = (Image)resources.GetObject("btnStart.rolloverImage");
            this.btnStart.Size = new Size(100, 22);
            this.btnStart.stayImage = (Image)resources.GetObject("btnStart.stayImage");
            this.btnStart.Tab = false;
            this.btnStart.TabIndex = 0;
            this.btnStart.TabStop = false;
            this.btnStart.Text = "E_STR_SSDLG_START";
            this.btnStart.ticked = false;
            this.btnStart.ToneDown = false;
            this.btnStart.Universal = true;
            this.btnStart.UseVisualStyleBackColor = false;
            this.btnStart.Click += new EventHandler(this.btnStart_Click);
            // 
            // lblSeconds
            // 
            this.lblSeconds.BackColor = Color.Transparent;
            this.lblSeconds.ForeColor = SystemColors.HighlightText;
            this.lblSeconds.Location = new Point(248, 60);
            this.lblSeconds.Name = "lblSeconds";
            this.lblSeconds.Shadow = true;
            this.lblSeconds.Size = new Size(55, 22);
            this.lblSeconds.TabIndex = 0;
            this.lblSeconds.TabStop = false;
            this.lblSeconds.Text = "E_STR_SSDLG_UNIT";
            this.lblSeconds.TextAlign = HorizontalAlignment.Left;
            this.lblSeconds.TextColor = Color.FromArgb(255, 255, 255);
            this.lblSeconds.TextFont = new Font("Verdana", 7F);
            // 
            // lblDuration
            // 
            this.lblDuration.BackColor = Color.Transparent;
            this.lblDuration.ForeColor = SystemColors.HighlightText;
            this.lblDuration.Location = new Point(8, 60);
            this.lblDuration.Name = "lblDuration";
            this.lblDuration.Shadow = true;
            this.lblDuration.Size = new Size(80, 22);
            this.lblDuration.TabIndex = 0;
            this.lblDuration.TabStop = false;
            this.lblDuration.Text = "E_STR_SSDLG_DURATION";
            this.lblDuration.TextAlign = HorizontalAlignment.Right;
            this.lblDuration.TextColor = Color.FromArgb(255, 255, 255);
            this.lblDuration.TextFont = new Font("Verdana", 7F);
            // 
            // lblTransition
            // 
            this.lblTransition.BackColor = Color.Transparent;
            this.lblTransition.ForeColor = SystemColors.HighlightText;
            this.lblTransition.Location = new Point(8, 20);
            this.lblTransition.Name = "lblTransition";
            this.lblTransition.Shadow = true;
            this.lblTransition.Size = new Size(80, 22);
            this.lblTransition.TabIndex = 0;
            this.lblTransition.TabStop = false;
            this.lblTransition.Text = "E_STR_SSDLG_TYPE";
            this.lblTransition.TextAlign = HorizontalAlignment.Right;
            this.lblTransition.TextColor = Color.FromArgb(255, 255, 255);
            this.lblTransition.TextFont = new Font("Verdana", 7F);
            // 
            // ckbLoop
            // 
            this.ckbLoop.AutoSize = true;
            this.ckbLoop.BackColor = Color.Transparent;
            this.ckbLoop.Checked = false;
            this.ckbLoop.ForeColor = SystemColors.HighlightText;
            this.ckbLoop.Image = (Image)resources.GetObject("ckbLoop.Image");
            this.ckbLoop.Location = new Point(95, 95);
            this.ckbLoop.Name = "ckbLoop";
            this.ckbLoop.Size = new Size(48, 16);
            this.ckbLoop.TabIndex = 0;
            this.ckbLoop.TabStop = false;
            this.ckbLoop.Text = "E_STR_SSDLG_LOOP";
            this.ckbLoop.CheckedChanged += new CtmCheckBox.CheckBoxEventHandler(this.ckbLoop_CheckedChanged);
            // 
            // ctmDialogPanelBase
            // 
            this.ctmDialogPanelBase.BackColor = Color.FromArgb(44, 44, 44);
            this.ctmDialogPanelBase.bEndLine = true;
            this.ctmDialogPanelBase.bTab = false;
            this.ctmDialogPanelBase.Location = new Point(0, 0);
            this.ctmDialogPanelBase.Name = "ctmDialogPanelBase";
            this.ctmDialogPanelBase.Size = new Size(303, 123);
            this.ctmDialogPanelBase.TabIndex = 3;
            // 
            // SlideshowDialog
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.None;
            this.ClientSize = new Size(300, 184);
            this.Controls.Add(this.cmbTransition);
            this.Controls.Add(this.cmbDuration);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnStart);
            this.Controls.Add(this.lblSeconds);
            this.Controls.Add(this.lblDuration);
            this.Controls.Add(this.lblTransition);
            this.Controls.Add(this.ckbLoop);
            this.Controls.Add(this.ctmDialogPanelBase);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SlideshowDialog";
            this.Text = "E_STR_SSDLG_TITLE";
            this.Load += new EventHandler(this.SlideshowDialog_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
