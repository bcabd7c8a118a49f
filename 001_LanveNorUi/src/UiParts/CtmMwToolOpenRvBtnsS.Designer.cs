using LanveNor.Common;
using LanveNor.Manager;
using LanveNor.Ui.Utilities;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace LanveNor.Ui.UiParts
{
    /// <summary>
    /// 小サイズビューイング画面ツールボタングループ
    /// </summary>
    public class CtmMwToolOpenRvBtnsS : UserControl
    {
        private ToolTip ToolTip1;

        /// <summary>
        /// バージョン情報ボタンの指定
        /// （アップデート推奨度によるインジケーターの指定）
        /// </summary>
        public int AppUpdateMode = 2;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public CtmMwToolOpenRvBtnsS()
        {
            InitializeComponent();

            btnReview.ToolTipText = StringTextEnums.E_STR_RvBTN_TOOLTIPS_L.ToString();
            btnNReview.ToolTipText = StringTextEnums.E_STR_NEW_RvBTN_TOOLTIPS_L.ToString();
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // テキストデータからボタンチップの取得
            this.ToolTip1 = new ToolTip();
            this.ToolTip1.InitialDelay = 1000;
            this.ToolTip1.ReshowDelay = 1000;
            this.ToolTip1.AutoPopDelay = 10000;
            this.ToolTip1.ShowAlways = false;
            LanveNor.Manager.PreferenceManager.StringTxtData rStringTxtData;

            for (int i = 0; i < this.Controls.Count; ++i)
            {
                if ((this.Controls[i] is Ui.Control.CtmButtonRepair) &&
                    (((Ui.Control.CtmButtonRepair)this.Controls[i]).ToolTipText != null) &&
                    ("" != ((Ui.Control.CtmButtonRepair)this.Controls[i]).ToolTipText))
                {
                    rStringTxtData = Utility.getStringTxt(((Ui.Control.CtmButtonRepair)this.Controls[i]).ToolTipText);
                    ToolTip1.SetToolTip((Ui.Control.CtmButtonRepair)this.Controls[i], rStringTxtData.Text);
                    ToolTip1.ForeColor = rStringTxtData.StringColor;
                }
            }

            // アップデート推奨度によってメッセージとインジケーターボタンをセット
            switch (this.AppUpdateMode)
            {
                case 0:
                    // 最新

                    // テキストデータから
                    // バージョン情報ボタンとアップデートインジケーターボタンの取得
                    rStringTxtData = Utility.getStringTxt(StringTextEnums.E_STR_UPDATEBTN_VERSION_TOOLTIPS_L.ToString());
                    btnUpdateInfo.textimage = global::LanveNor.Properties.Resources.indicator_3;
                    break;
                case 1:
                case 4:
                    // 推奨バージョンあり
                    rStringTxtData = Utility.getStringTxt(StringTextEnums.E_STR_UPDATEBTN_VERSION_TOOLTIPS_L2.ToString());
                    btnUpdateInfo.textimage = global::LanveNor.Properties.Resources.indicator_2;
                    break;
                case 5:
                    // アップデート要求(必須)
                    rStringTxtData = Utility.getStringTxt(StringTextEnums.E_STR_UPDATEBTN_VERSION_TOOLTIPS_L4.ToString());
                    btnUpdateInfo.textimage = global::LanveNor.Properties.Resources.indicator_3;
                    break;
                default:
                    // 回線不可
                    rStringTxtData = Utility.getStringTxt(StringTextEnums.E_STR_UPDATEBTN_VERSION_TOOLTIPS_L3.ToString());
                    btnUpdateInfo.textimage = global::LanveNor.Properties.Resources.indicator_1;
                    break;
            }

            this.ToolTip1.SetToolTip(btnUpdateInfo, rStringTxtData.Text);
            this.ToolTip1.ForeColor = rStringTxtData.StringColor;
        }

        #region ツールチップ情報取得

        /// <summary>
        /// 色フォント情報ソース取得・更新処理
        /// </summary>
        public void update()
        {
            // テキストデータからボタンチップの取得
            if (this.ToolTip1 != null)
            {
                this.ToolTip1.Dispose();
                this.ToolTip1 = null;
            }

            this.ToolTip1 = new ToolTip();
            this.ToolTip1.InitialDelay = 1000;
            this.ToolTip1.ReshowDelay = 1000;
            this.ToolTip1.AutoPopDelay = 10000;
            this.ToolTip1.ShowAlways = false;
            LanveNor.Manager.PreferenceManager.StringTxtData rStringTxtData;

            for (int i = 0; i < this.Controls.Count; ++i)
            {
                if ((this.Controls[i] is Ui.Control.CtmButtonRepair) &&
                    (((Ui.Control.CtmButtonRepair)this.Controls[i]).ToolTipText != null) &&
                    ("" != ((Ui.Control.CtmButtonRepair)this.Controls[i]).ToolTipText))
                {
                    rStringTxtData = Utility.getStringTxt(((Ui.Control.CtmButtonRepair)this.Controls[i]).ToolTipText);
                    ToolTip1.SetToolTip((Ui.Control.CtmButtonRepair)this.Controls[i], rStringTxtData.Text);
                    ToolTip1.ForeColor = rStringTxtData.StringColor;
                }
            }

            // アップデート推奨度によってメッセージとインジケーターボタンをセット
            switch (this.AppUpdateMode)
            {
                case 0:
                    // 最新

                    // テキストデータから
                    // バージョン情報ボタンとアップデートインジケーターボタンの取得
                    rStringTxtData = Utility.getStringTxt(StringTextEnums.E_STR_UPDATEBTN_VERSION_TOOLTIPS_L.ToString());
                    btnUpdateInfo.textimage = global::LanveNor.Properties.Resources.indicator_3;
                    break;
                case 1:
                case 4:
                    // 推奨バージョンあり
                    rStringTxtData = Utility.getStringTxt(StringTextEnums.E_STR_UPDATEBTN_VERSION_TOOLTIPS_L2.ToString());
                    btnUpdateInfo.textimage = global::LanveNor.Properties.Resources.indicator_2;
                    break;
                case 5:
                    // アップデート要求(必須)
                    rStringTxtData = Utility.getStringTxt(StringTextEnums.E_STR_UPDATEBTN_VERSION_TOOLTIPS_L4.ToString());
                    btnUpdateInfo.textimage = global::LanveNor.Properties.Resources.indicator_3;
                    break;
                default:
                    // 回線不可
                    rStringTxtData = Utility.getStringTxt(StringTextEnums.E_STR_UPDATEBTN_VERSION_TOOLTIPS_L3.ToString());
                    btnUpdateInfo.textimage = global::LanveNor.Properties.Resources.indicator_1;
                    break;
            }

            this.ToolTip1.SetToolTip(btnUpdateInfo, rStringTxtData.Text);
            this.ToolTip1.ForeColor = rStringTxtData.StringColor;

            return;
        }
        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CtmMwToolOpenRvBtnsS));
            this.btnReview = new Control.CtmButtonRepair();
            this.btnNReview = new Control.CtmButtonRepair();
            this.btnUpdateInfo = new Control.CtmCmnButton();
            this.SuspendLayout();
            // 
            // btnReview
            // 
            this.btnReview.AutoSize = true;
            this.btnReview.BackgroundImage = global::LanveNor.Properties.Resources.Review_stay1;
            this.btnReview.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.btnReview.bSwitch = false;
            this.btnReview.ImageClick = global::LanveNor.Properties.Resources.Review_click1;
            this.btnReview.ImageNonActive = global::LanveNor.Properties.Resources.Review_non_active1;
            this.btnReview.ImageRollover = global::LanveNor.Properties.Resources.Review_rollover1;
            this.btnReview.ImageRolloverOn = null;
            this.btnReview.ImageStay = global::LanveNor.Properties.Resources.Review_stay1;
            this.btnReview.ImageStayOn = null;
            this.btnReview.Location = new System.Drawing.Point(3, 6);
            this.btnReview.Name = "btnReview";
            this.btnReview.Size = new System.Drawing.Size(35, 34);
            this.btnReview.TabIndex = 0;
            this.btnReview.ToolTipText = null;
            // 
            // btnNReview
            // 
            this.btnNReview.AutoSize = true;
            this.btnNReview.BackgroundImage = global::LanveNor.Properties.Resources.Open_New_Stay1;
            this.btnNReview.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.btnNReview.bSwitch = false;
            this.btnNReview.ImageClick = global::LanveNor.Properties.Resources.Open_New_Click1;
            this.btnNReview.ImageNonActive = global::LanveNor.Properties.Resources.Open_New_non_active1;
            this.btnNReview.ImageRollover = global::LanveNor.Properties.Resources.Open_New_rollover1;
            this.btnNReview.ImageRolloverOn = null;
            this.btnNReview.ImageStay = global::LanveNor.Properties.Resources.Open_New_Stay1;
            this.btnNReview.ImageStayOn = null;
            this.btnNReview.Location = new System.Drawing.Point(41, 6);
            this.btnNReview.Name = "btnNReview";
            this.btnNReview.Size = new System.Drawing.Size(35, 34);
            this.btnNReview.TabIndex = 1;
            this.btnNReview.ToolTipText = null;
            // 
            // btnUpdateInfo
            // 
            this.btnUpdateInfo.BackColor = System.Drawing.Color.Transparent;
            this.btnUpdateInfo.bFocusedMouseOperation = false;
            this.btnUpdateInfo.bSeton = false;
            this.btnUpdateInfo.clickImage = global::LanveNor.Properties.Resources.versionBt_S_3;
            this.btnUpdateInfo.ePicerMode = LanveNor.Common.E_SELF_ADJ.E_SELF_ADJ_NONE;
            this.btnUpdateInfo.FlatAppearance.BorderSize = 0;
            this.btnUpdateInfo.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.btnUpdateInfo.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnUpdateInfo.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnUpdateInfo.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnUpdateInfo.Font = new System.Drawing.Font("Verdana", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnUpdateInfo.ForeColor = System.Drawing.Color.White;
            this.btnUpdateInfo.Location = new System.Drawing.Point(84, 14);
            this.btnUpdateInfo.Name = "btnUpdateInfo";
            this.btnUpdateInfo.nonactive = global::LanveNor.Properties.Resources.versionBt_S_1;
            this.btnUpdateInfo.onrolloverImage = global::LanveNor.Properties.Resources.versionBt_S_2;
            this.btnUpdateInfo.onStayImage = global::LanveNor.Properties.Resources.versionBt_S_1;
            this.btnUpdateInfo.rolloverImage = global::LanveNor.Properties.Resources.versionBt_S_2;
            this.btnUpdateInfo.Size = new System.Drawing.Size(97, 18);
            this.btnUpdateInfo.stayImage = global::LanveNor.Properties.Resources.versionBt_S_1;
            this.btnUpdateInfo.Tab = false;
            this.btnUpdateInfo.TabIndex = 4;
            this.btnUpdateInfo.Text = "E_STR_UPDATEBTN_VERSION";
            this.btnUpdateInfo.ticked = false;
            this.btnUpdateInfo.ToneDown = false;
            this.btnUpdateInfo.Universal = true;
            this.btnUpdateInfo.UseVisualStyleBackColor = false;
            this.btnUpdateInfo.textimage = global::LanveNor.Properties.Resources.indicator_1;
            this.btnUpdateInfo.imageSize = 1;
            this.btnUpdateInfo.UseCompatibleTextRendering = true;
            // 
            // CtmMwToolOpenRvBtnsS
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.btnUpdateInfo);
            this.Controls.Add(this.btnNReview);
            this.Controls.Add(this.btnReview);
            this.MaximumSize = new System.Drawing.Size(190, 48);
            this.MinimumSize = new System.Drawing.Size(190, 48);
            this.Name = "CtmMwToolOpenRvBtns";
            this.Size = new System.Drawing.Size(190, 48);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        // バージョン情報ボタン
        public Ui.Control.CtmCmnButton btnUpdateInfo;
        // オープンボタン
        public Ui.Control.CtmButtonRepair btnReview;
        // Newオープンボタン
        public Ui.Control.CtmButtonRepair btnNReview;
    }
}
