namespace LanveNor.Ui.Forms
{
    partial class FilterDialog
    {
        /// <summary>
        /// 必要なデザイナー変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースを破棄する場合は true を指定し、その他の場合は false を指定します。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows フォーム デザイナーで生成されたコード

        /// <summary>
        /// デザイナー サポートに必要なメソッドです。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FilterDialog));
            this.btnCancel = new LanveNor.Ui.Control.CtmCmnButton();
            this.btnOK = new LanveNor.Ui.Control.CtmCmnButton();
            this.ckbMark = new LanveNor.Ui.Control.CtmCheckBox();
            this.ckbMarkOn = new LanveNor.Ui.Control.CtmCheckBox();
            this.ckbMarkOff = new LanveNor.Ui.Control.CtmCheckBox();
            this.ckbMonochrome = new LanveNor.Ui.Control.CtmCheckBox();
            this.ckbMonochromeOn = new LanveNor.Ui.Control.CtmCheckBox();
            this.ckbMonochromeOff = new LanveNor.Ui.Control.CtmCheckBox();
            this.ckbLock = new LanveNor.Ui.Control.CtmCheckBox();
            this.ckbLockOn = new LanveNor.Ui.Control.CtmCheckBox();
            this.ckbLockOff = new LanveNor.Ui.Control.CtmCheckBox();
            this.ckbRate = new LanveNor.Ui.Control.CtmCheckBox();
            this.ckbRateFive = new LanveNor.Ui.Control.CtmCheckBox();
            this.ckbRateFour = new LanveNor.Ui.Control.CtmCheckBox();
            this.ckbRateThree = new LanveNor.Ui.Control.CtmCheckBox();
            this.ckbRateTwo = new LanveNor.Ui.Control.CtmCheckBox();
            this.ckbRateOne = new LanveNor.Ui.Control.CtmCheckBox();
            this.ckbRateNone = new LanveNor.Ui.Control.CtmCheckBox();
            this.ckbLabel = new LanveNor.Ui.Control.CtmCheckBox();
            this.ckbLabelRed = new LanveNor.Ui.Control.CtmCheckBox();
            this.ckbLabelYellow = new LanveNor.Ui.Control.CtmCheckBox();
            this.ckbLabelGreen = new LanveNor.Ui.Control.CtmCheckBox();
            this.ckbLabelBlue = new LanveNor.Ui.Control.CtmCheckBox();
            this.ckbLabelPurple = new LanveNor.Ui.Control.CtmCheckBox();
            this.ckbLabelNone = new LanveNor.Ui.Control.CtmCheckBox();
            this.ckbFile = new LanveNor.Ui.Control.CtmCheckBox();
            this.ckbFileX3F = new LanveNor.Ui.Control.CtmCheckBox();
            this.ckbFileX3I = new LanveNor.Ui.Control.CtmCheckBox();
            this.ckbFileTIFF = new LanveNor.Ui.Control.CtmCheckBox();
            this.ckbFileJPEG = new LanveNor.Ui.Control.CtmCheckBox();
            this.ckbFileDNG = new LanveNor.Ui.Control.CtmCheckBox();
            this.ckbFileAVI = new LanveNor.Ui.Control.CtmCheckBox();
            this.btnAllOn = new LanveNor.Ui.Control.CtmCmnButton();
            this.btnAllOff = new LanveNor.Ui.Control.CtmCmnButton();
            this.ctmDialogPanelBase = new System.Windows.Forms.Panel();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            this.btnCancel.BackColor = System.Drawing.Color.Transparent;
            this.btnCancel.bSeton = false;
            this.btnCancel.clickImage = ((System.Drawing.Image)(resources.GetObject("btnCancel.clickImage")));
            this.btnCancel.ePicerMode = LanveNor.Common.E_SELF_ADJ.E_SELF_ADJ_NONE;
            this.btnCancel.FlatAppearance.BorderSize = 0;
            this.btnCancel.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.btnCancel.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnCancel.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCancel.ForeColor = System.Drawing.Color.White;
            this.btnCancel.Location = new System.Drawing.Point(248, 418);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.nonactive = ((System.Drawing.Image)(resources.GetObject("btnCancel.nonactive")));
            this.btnCancel.onrolloverImage = ((System.Drawing.Image)(resources.GetObject("btnCancel.onrolloverImage")));
            this.btnCancel.onStayImage = ((System.Drawing.Image)(resources.GetObject("btnCancel.onStayImage")));
            this.btnCancel.rolloverImage = ((System.Drawing.Image)(resources.GetObject("btnCancel.rolloverImage")));
            this.btnCancel.Size = new System.Drawing.Size(100, 22);
            this.btnCancel.stayImage = ((System.Drawing.Image)(resources.GetObject("btnCancel.stayImage")));
            this.btnCancel.Tab = false;
            this.btnCancel.TabIndex = 0;
            this.btnCancel.TabStop = false;
            this.btnCancel.Text = "E_STR_FILTER_DLG_BUTTON_CANCEL";
            this.btnCancel.ticked = false;
            this.btnCancel.ToneDown = false;
            this.btnCancel.Universal = true;
            this.btnCancel.UseVisualStyleBackColor = false;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOK
            // 
            this.btnOK.BackColor = System.Drawing.Color.Transparent;
            this.btnOK.bSeton = false;
            this.btnOK.clickImage = ((System.Drawing.Image)(resources.GetObject("btnOK.clickImage")));
            this.btnOK.ePicerMode = LanveNor.Common.E_SELF_ADJ.E_SELF_ADJ_NONE;
            this.btnOK.FlatAppearance.BorderSize = 0;
            this.btnOK.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.btnOK.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnOK.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnOK.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnOK.ForeColor = System.Drawing.Color.White;
            this.btnOK.Location = new System.Drawing.Point(126, 418);
            this.btnOK.Name = "btnOK";
            this.btnOK.nonactive = ((System.Drawing.Image)(resources.GetObject("btnOK.nonactive")));
            this.btnOK.onrolloverImage = ((System.Drawing.Image)(resources.GetObject("btnOK.onrolloverImage")));
            this.btnOK.onStayImage = ((System.Drawing.Image)(resources.GetObject("btnOK.onStayImage")));
            this.btnOK.rolloverImage = ((System.Drawing.Image)(resources.GetObject("btnOK.rolloverImage")));
            this.btnOK.Size = new System.Drawing.Size(100, 22);
            this.btnOK.stayImage = ((System.Drawing.Image)(resources.GetObject("btnOK.stayImage")));
            this.btnOK.Tab = false;
            this.btnOK.TabIndex = 0;
            this.btnOK.TabStop = false;
            this.btnOK.Text = "E_STR_FILTER_DLG_BUTTON_OK";
            this.btnOK.ticked = false;
            this.btnOK.ToneDown = false;
            this.btnOK.Universal = true;
            this.btnOK.UseVisualStyleBackColor = false;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // ckbMark
            // 
            this.ckbMark.BackColor = System.Drawing.Color.Transparent;
            this.ckbMark.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.ckbMark.Image = ((System.Drawing.Image)(resources.GetObject("ckbFilter.Image")));
            this.ckbMark.Location = new System.Drawing.Point(4, 5);
            this.ckbMark.Name = "ckbMark";
            this.ckbMark.Size = new System.Drawing.Size(120, 16);
            this.ckbMark.TabIndex = 0;
            this.ckbMark.TabStop = false;
            this.ckbMark.Text = "E_STR_FILTER_DLG_MARK";
            // 
            // ckbMarkOn
            // 
            this.ckbMarkOn.BackColor = System.Drawing.Color.Transparent;
            this.ckbMarkOn.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.ckbMarkOn.Image = ((System.Drawing.Image)(resources.GetObject("ckbFilter.Image")));
            this.ckbMarkOn.Location = new System.Drawing.Point(18, 36);
            this.ckbMarkOn.Name = "ckbMarkOn";
            this.ckbMarkOn.Size = new System.Drawing.Size(120, 16);
            this.ckbMarkOn.TabIndex = 0;
            this.ckbMarkOn.TabStop = false;
            this.ckbMarkOn.Text = "E_STR_FILTER_DLG_MARK_ON";
            // 
            // ckbMarkOff
            // 
            this.ckbMarkOff.BackColor = System.Drawing.Color.Transparent;
            this.ckbMarkOff.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.ckbMarkOff.Image = ((System.Drawing.Image)(resources.GetObject("ckbFilter.Image")));
            this.ckbMarkOff.Location = new System.Drawing.Point(18, 54);
            this.ckbMarkOff.Name = "ckbMarkOff";
            this.ckbMarkOff.Size = new System.Drawing.Size(120, 16);
            this.ckbMarkOff.TabIndex = 0;
            this.ckbMarkOff.TabStop = false;
            this.ckbMarkOff.Text = "E_STR_FILTER_DLG_MARK_OFF";
            // 
            // ckbMonochrome
            // 
            this.ckbMonochrome.BackColor = System.Drawing.Color.Transparent;
            this.ckbMonochrome.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.ckbMonochrome.Image = ((System.Drawing.Image)(resources.GetObject("ckbFilter.Image")));
            this.ckbMonochrome.Location = new System.Drawing.Point(4, 86);
            this.ckbMonochrome.Name = "ckbMonochrome";
            this.ckbMonochrome.Size = new System.Drawing.Size(205, 16);
            this.ckbMonochrome.TabIndex = 0;
            this.ckbMonochrome.TabStop = false;
            this.ckbMonochrome.Text = "E_STR_FILTER_DLG_MONOCHROME";
            // 
            // ckbMonochromeOn
            // 
            this.ckbMonochromeOn.BackColor = System.Drawing.Color.Transparent;
            this.ckbMonochromeOn.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.ckbMonochromeOn.Image = ((System.Drawing.Image)(resources.GetObject("ckbFilter.Image")));
            this.ckbMonochromeOn.Location = new System.Drawing.Point(18, 117);
            this.ckbMonochromeOn.Name = "ckbMonochromeOn";
            this.ckbMonochromeOn.Size = new System.Drawing.Size(190, 16);
            this.ckbMonochromeOn.TabIndex = 0;
            this.ckbMonochromeOn.TabStop = false;
            this.ckbMonochromeOn.Text = "E_STR_FILTER_DLG_MONOCHROME_ON";
            // 
            // ckbMonochromeOff
            // 
            this.ckbMonochromeOff.BackColor = System.Drawing.Color.Transparent;
            this.ckbMonochromeOff.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.ckbMonochromeOff.Image = ((System.Drawing.Image)(resources.GetObject("ckbFilter.Image")));
            this.ckbMonochromeOff.Location = new System.Drawing.Point(18, 135);
            this.ckbMonochromeOff.Name = "ckbMonochromeOff";
            this.ckbMonochromeOff.Size = new System.Drawing.Size(190, 16);
            this.ckbMonochromeOff.TabIndex = 0;
            this.ckbMonochromeOff.TabStop = false;
            this.ckbMonochromeOff.Text = "E_STR_FILTER_DLG_MONOCHROME_OFF";
            // 
            // ckbLock
            // 
            this.ckbLock.BackColor = System.Drawing.Color.Transparent;
            this.ckbLock.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.ckbLock.Image = ((System.Drawing.Image)(resources.GetObject("ckbFilter.Image")));
            this.ckbLock.Location = new System.Drawing.Point(4, 167);
            this.ckbLock.Name = "ckbLock";
            this.ckbLock.Size = new System.Drawing.Size(120, 16);
            this.ckbLock.TabIndex = 0;
            this.ckbLock.TabStop = false;
            this.ckbLock.Text = "E_STR_FILTER_DLG_LOCK";
            // 
            // ckbLockOn
            // 
            this.ckbLockOn.BackColor = System.Drawing.Color.Transparent;
            this.ckbLockOn.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.ckbLockOn.Image = ((System.Drawing.Image)(resources.GetObject("ckbFilter.Image")));
            this.ckbLockOn.Location = new System.Drawing.Point(18, 198);
            this.ckbLockOn.Name = "ckbLockOn";
            this.ckbLockOn.Size = new System.Drawing.Size(120, 16);
            this.ckbLockOn.TabIndex = 0;
            this.ckbLockOn.TabStop = false;
            this.ckbLockOn.Text = "E_STR_FILTER_DLG_LOCK_ON";
            // 
            // ckbLockOff
            // 
            this.ckbLockOff.BackColor = System.Drawing.Color.Transparent;
            this.ckbLockOff.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.ckbLockOff.Image = ((System.Drawing.Image)(resources.GetObject("ckbFilter.Image")));
            this.ckbLockOff.Location = new System.Drawing.Point(18, 216);
            this.ckbLockOff.Name = "ckbLockOff";
            this.ckbLockOff.Size = new System.Drawing.Size(120, 16);
            this.ckbLockOff.TabIndex = 0;
            this.ckbLockOff.TabStop = false;
            this.ckbLockOff.Text = "E_STR_FILTER_DLG_LOCK_OFF";
            // 
            // ckbRate
            // 
            this.ckbRate.BackColor = System.Drawing.Color.Transparent;
            this.ckbRate.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.ckbRate.Image = ((System.Drawing.Image)(resources.GetObject("ckbFilter.Image")));
            this.ckbRate.Location = new System.Drawing.Point(4, 248);
            this.ckbRate.Name = "ckbRate";
            this.ckbRate.Size = new System.Drawing.Size(120, 16);
            this.ckbRate.TabIndex = 0;
            this.ckbRate.TabStop = false;
            this.ckbRate.Text = "E_STR_FILTER_DLG_RATING";
            // 
            // ckbRateFive
            // 
            this.ckbRateFive.BackColor = System.Drawing.Color.Transparent;
            this.ckbRateFive.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.ckbRateFive.Image = ((System.Drawing.Image)(resources.GetObject("ckbFilter.Image")));
            this.ckbRateFive.Location = new System.Drawing.Point(18, 369);
            this.ckbRateFive.Name = "ckbRateFive";
            this.ckbRateFive.Size = new System.Drawing.Size(120, 16);
            this.ckbRateFive.TabIndex = 0;
            this.ckbRateFive.TabStop = false;
            this.ckbRateFive.Text = "E_STR_FILTER_DLG_RATING_FIVE";
            // 
            // ckbRateFour
            // 
            this.ckbRateFour.BackColor = System.Drawing.Color.Transparent;
            this.ckbRateFour.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.ckbRateFour.Image = ((System.Drawing.Image)(resources.GetObject("ckbFilter.Image")));
            this.ckbRateFour.Location = new System.Drawing.Point(18, 351);
            this.ckbRateFour.Name = "ckbRateFour";
            this.ckbRateFour.Size = new System.Drawing.Size(120, 16);
            this.ckbRateFour.TabIndex = 0;
            this.ckbRateFour.TabStop = false;
            this.ckbRateFour.Text = "E_STR_FILTER_DLG_RATING_FOUR";
            // 
            // ckbRateThree
            // 
            this.ckbRateThree.BackColor = System.Drawing.Color.Transparent;
            this.ckbRateThree.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.ckbRateThree.Image = ((System.Drawing.Image)(resources.GetObject("ckbFilter.Image")));
            this.ckbRateThree.Location = new System.Drawing.Point(18, 333);
            this.ckbRateThree.Name = "ckbRateThree";
            this.ckbRateThree.Size = new System.Drawing.Size(120, 16);
            this.ckbRateThree.TabIndex = 0;
            this.ckbRateThree.TabStop = false;
            this.ckbRateThree.Text = "E_STR_FILTER_DLG_RATING_THREE";
            // 
            // ckbRateTwo
            // 
            this.ckbRateTwo.BackColor = System.Drawing.Color.Transparent;
            this.ckbRateTwo.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.ckbRateTwo.Image = ((System.Drawing.Image)(resources.GetObject("ckbFilter.Image")));
            this.ckbRateTwo.Location = new System.Drawing.Point(18, 315);
            this.ckbRateTwo.Name = "ckbRateTwo";
            this.ckbRateTwo.Size = new System.Drawing.Size(120, 16);
            this.ckbRateTwo.TabIndex = 0;
            this.ckbRateTwo.TabStop = false;
            this.ckbRateTwo.Text = "E_STR_FILTER_DLG_RATING_TWO";
            // 
            // ckbRateOne
            // 
            this.ckbRateOne.BackColor = System.Drawing.Color.Transparent;
            this.ckbRateOne.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.ckbRateOne.Image = ((System.Drawing.Image)(resources.GetObject("ckbFilter.Image")));
            this.ckbRateOne.Location = new System.Drawing.Point(18, 297);
            this.ckbRateOne.Name = "ckbRateOne";
            this.ckbRateOne.Size = new System.Drawing.Size(120, 16);
            this.ckbRateOne.TabIndex = 0;
            this.ckbRateOne.TabStop = false;
            this.ckbRateOne.Text = "E_STR_FILTER_DLG_RATING_ONE";
            // 
            // ckbRateNone
            // 
            this.ckbRateNone.BackColor = System.Drawing.Color.Transparent;
            this.ckbRateNone.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.ckbRateNone.Image = ((System.Drawing.Image)(resources.GetObject("ckbFilter.Image")));
            this.ckbRateNone.Location = new System.Drawing.Point(18, 279);
            this.ckbRateNone.Name = "ckbRateNone";
            this.ckbRateNone.Size = new System.Drawing.Size(120, 16);
            this.ckbRateNone.TabIndex = 0;
            this.ckbRateNone.TabStop = false;
            this.ckbRateNone.Text = "E_STR_FILTER_DLG_RATING_NONE";
            // 
            // ckbLabel
            // 
            this.ckbLabel.BackColor = System.Drawing.Color.Transparent;
            this.ckbLabel.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.ckbLabel.Image = ((System.Drawing.Image)(resources.GetObject("ckbFilter.Image")));
            this.ckbLabel.Location = new System.Drawing.Point(242, 5);
            this.ckbLabel.Name = "ckbLabel";
            this.ckbLabel.Size = new System.Drawing.Size(120, 16);
            this.ckbLabel.TabIndex = 0;
            this.ckbLabel.TabStop = false;
            this.ckbLabel.Text = "E_STR_FILTER_DLG_LABEL";
            // 
            // ckbLabelRed
            // 
            this.ckbLabelRed.BackColor = System.Drawing.Color.Transparent;
            this.ckbLabelRed.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.ckbLabelRed.Image = ((System.Drawing.Image)(resources.GetObject("ckbFilter.Image")));
            this.ckbLabelRed.Location = new System.Drawing.Point(256, 36);
            this.ckbLabelRed.Name = "ckbLabelRed";
            this.ckbLabelRed.Size = new System.Drawing.Size(120, 16);
            this.ckbLabelRed.TabIndex = 0;
            this.ckbLabelRed.TabStop = false;
            this.ckbLabelRed.Text = "E_STR_FILTER_DLG_LABEL_RED";
            // 
            // ckbLabelYellow
            // 
            this.ckbLabelYellow.BackColor = System.Drawing.Color.Transparent;
            this.ckbLabelYellow.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.ckbLabelYellow.Image = ((System.Drawing.Image)(resources.GetObject("ckbFilter.Image")));
            this.ckbLabelYellow.Location = new System.Drawing.Point(256, 54);
            this.ckbLabelYellow.Name = "ckbLabelYellow";
            this.ckbLabelYellow.Size = new System.Drawing.Size(120, 16);
            this.ckbLabelYellow.TabIndex = 0;
            this.ckbLabelYellow.TabStop = false;
            this.ckbLabelYellow.Text = "E_STR_FILTER_DLG_LABEL_YELLOW";
            // 
            // ckbLabelGreen
            // 
            this.ckbLabelGreen.BackColor = System.Drawing.Color.Transparent;
            this.ckbLabelGreen.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.ckbLabelGreen.Image = ((System.Drawing.Image)(resources.GetObject("ckbFilter.Image")));
            this.ckbLabelGreen.Location = new System.Drawing.Point(256, 72);
            this.ckbLabelGreen.Name = "ckbLabelGreen";
            this.ckbLabelGreen.Size = new System.Drawing.Size(120, 16);
            this.ckbLabelGreen.TabIndex = 0;
            this.ckbLabelGreen.TabStop = false;
            this.ckbLabelGreen.Text = "E_STR_FILTER_DLG_LABEL_GREEN";
            // 
            // ckbLabelBlue
            // 
            this.ckbLabelBlue.BackColor = System.Drawing.Color.Transparent;
            this.ckbLabelBlue.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.ckbLabelBlue.Image = ((System.Drawing.Image)(resources.GetObject("ckbFilter.Image")));
            this.ckbLabelBlue.Location = new System.Drawing.Point(256, 90);
            this.ckbLabelBlue.Name = "ckbLabelBlue";
            this.ckbLabelBlue.Size = new System.Drawing.Size(120, 16);
            this.ckbLabelBlue.TabIndex = 0;
            this.ckbLabelBlue.TabStop = false;
            this.ckbLabelBlue.Text = "E_STR_FILTER_DLG_LABEL_BLUE";
            // 
            // ckbLabelPurple
            // 
            this.ckbLabelPurple.BackColor = System.Drawing.Color.Transparent;
            this.ckbLabelPurple.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.ckbLabelPurple.Image = ((System.Drawing.Image)(resources.GetObject("ckbFilter.Image")));
            this.ckbLabelPurple.Location = new System.Drawing.Point(256, 108);
            this.ckbLabelPurple.Name = "ckbLabelPurple";
            this.ckbLabelPurple.Size = new System.Drawing.Size(120, 16);
            this.ckbLabelPurple.TabIndex = 0;
            this.ckbLabelPurple.TabStop = false;
            this.ckbLabelPurple.Text = "E_STR_FILTER_DLG_LABEL_PURPLE";
            // 
            // ckbLabelNone
            // 
            this.ckbLabelNone.BackColor = System.Drawing.Color.Transparent;
            this.ckbLabelNone.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.ckbLabelNone.Image = ((System.Drawing.Image)(resources.GetObject("ckbFilter.Image")));
            this.ckbLabelNone.Location = new System.Drawing.Point(256, 126);
            this.ckbLabelNone.Name = "ckbLabelNone";
            this.ckbLabelNone.Size = new System.Drawing.Size(120, 16);
            this.ckbLabelNone.TabIndex = 0;
            this.ckbLabelNone.TabStop = false;
            this.ckbLabelNone.Text = "E_STR_FILTER_DLG_LABEL_NONE";
            // 
            // ckbFile
            // 
            this.ckbFile.BackColor = System.Drawing.Color.Transparent;
            this.ckbFile.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.ckbFile.Image = ((System.Drawing.Image)(resources.GetObject("ckbFilter.Image")));
            this.ckbFile.Location = new System.Drawing.Point(242, 162);
            this.ckbFile.Name = "ckbFile";
            this.ckbFile.Size = new System.Drawing.Size(120, 16);
            this.ckbFile.TabIndex = 0;
            this.ckbFile.TabStop = false;
            this.ckbFile.Text = "E_STR_FILTER_DLG_FILE";
            // 
            // ckbFileX3F
            // 
            this.ckbFileX3F.BackColor = System.Drawing.Color.Transparent;
            this.ckbFileX3F.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.ckbFileX3F.Image = ((System.Drawing.Image)(resources.GetObject("ckbFilter.Image")));
            this.ckbFileX3F.Location = new System.Drawing.Point(256, 193);
            this.ckbFileX3F.Name = "ckbFileX3F";
            this.ckbFileX3F.Size = new System.Drawing.Size(120, 16);
            this.ckbFileX3F.TabIndex = 0;
            this.ckbFileX3F.TabStop = false;
            this.ckbFileX3F.Text = "E_STR_FILTER_DLG_FILE_X3F";
            // 
            // ckbFileX3I
            // 
            this.ckbFileX3I.BackColor = System.Drawing.Color.Transparent;
            this.ckbFileX3I.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.ckbFileX3I.Image = ((System.Drawing.Image)(resources.GetObject("ckbFilter.Image")));
            this.ckbFileX3I.Location = new System.Drawing.Point(256, 211);
            this.ckbFileX3I.Name = "ckbFileX3I";
            this.ckbFileX3I.Size = new System.Drawing.Size(120, 16);
            this.ckbFileX3I.TabIndex = 0;
            this.ckbFileX3I.TabStop = false;
            this.ckbFileX3I.Text = "E_STR_FILTER_DLG_FILE_X3I";
            // 
            // ckbFileTIFF
            // 
            this.ckbFileTIFF.BackColor = System.Drawing.Color.Transparent;
            this.ckbFileTIFF.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.ckbFileTIFF.Image = ((System.Drawing.Image)(resources.GetObject("ckbFilter.Image")));
            this.ckbFileTIFF.Location = new System.Drawing.Point(256, 229);
            this.ckbFileTIFF.Name = "ckbFileTIFF";
            this.ckbFileTIFF.Size = new System.Drawing.Size(120, 16);
            this.ckbFileTIFF.TabIndex = 0;
            this.ckbFileTIFF.TabStop = false;
            this.ckbFileTIFF.Text = "E_STR_FILTER_DLG_FILE_TIFF";
            // 
            // ckbFileJPEG
            // 
            this.ckbFileJPEG.BackColor = System.Drawing.Color.Transparent;
            this.ckbFileJPEG.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.ckbFileJPEG.Image = ((System.Drawing.Image)(resources.GetObject("ckbFilter.Image")));
            this.ckbFileJPEG.Location = new System.Drawing.Point(256, 247);
            this.ckbFileJPEG.Name = "ckbFileJPEG";
            this.ckbFileJPEG.Size = new System.Drawing.Size(120, 16);
            this.ckbFileJPEG.TabIndex = 0;
            this.ckbFileJPEG.TabStop = false;
            this.ckbFileJPEG.Text = "E_STR_FILTER_DLG_FILE_JPEG";
            // 
            // ckbFileDNG
            // 
            this.ckbFileDNG.BackColor = System.Drawing.Color.Transparent;
            this.ckbFileDNG.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.ckbFileDNG.Image = ((System.Drawing.Image)(resources.GetObject("ckbFilter.Image")));
            this.ckbFileDNG.Location = new System.Drawing.Point(256, 265);
            this.ckbFileDNG.Name = "ckbFileDNG";
            this.ckbFileDNG.Size = new System.Drawing.Size(120, 16);
            this.ckbFileDNG.TabIndex = 0;
            this.ckbFileDNG.TabStop = false;
            this.ckbFileDNG.Text = "E_STR_FILTER_DLG_FILE_DNG";
            // 
            // ckbFileAVI
            // 
            this.ckbFileAVI.BackColor = System.Drawing.Color.Transparent;
            this.ckbFileAVI.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.ckbFileAVI.Image = ((System.Drawing.Image)(resources.GetObject("ckbFilter.Image")));
            this.ckbFileAVI.Location = new System.Drawing.Point(256, 283);
            this.ckbFileAVI.Name = "ckbFileAVI";
            this.ckbFileAVI.Size = new System.Drawing.Size(120, 16);
            this.ckbFileAVI.TabIndex = 0;
            this.ckbFileAVI.TabStop = false;
            this.ckbFileAVI.Text = "E_STR_FILTER_DLG_FILE_AVI";
            // 
            // btnAllOn
            // 
            this.btnAllOn.BackColor = System.Drawing.Color.Transparent;
            this.btnAllOn.bSeton = false;
            this.btnAllOn.clickImage = ((System.Drawing.Image)(resources.GetObject("btnOK.clickImage")));
            this.btnAllOn.ePicerMode = LanveNor.Common.E_SELF_ADJ.E_SELF_ADJ_NONE;
            this.btnAllOn.FlatAppearance.BorderSize = 0;
            this.btnAllOn.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.btnAllOn.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnAllOn.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnAllOn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnAllOn.ForeColor = System.Drawing.Color.White;
            this.btnAllOn.Location = new System.Drawing.Point(266, 332);
            this.btnAllOn.Name = "btnAllOn";
            this.btnAllOn.nonactive = ((System.Drawing.Image)(resources.GetObject("btnOK.nonactive")));
            this.btnAllOn.onrolloverImage = ((System.Drawing.Image)(resources.GetObject("btnOK.onrolloverImage")));
            this.btnAllOn.onStayImage = ((System.Drawing.Image)(resources.GetObject("btnOK.onStayImage")));
            this.btnAllOn.rolloverImage = ((System.Drawing.Image)(resources.GetObject("btnOK.rolloverImage")));
            this.btnAllOn.Size = new System.Drawing.Size(182, 22);
            this.btnAllOn.stayImage = ((System.Drawing.Image)(resources.GetObject("btnOK.stayImage")));
            this.btnAllOn.Tab = false;
            this.btnAllOn.TabIndex = 0;
            this.btnAllOn.TabStop = false;
            this.btnAllOn.Text = "E_STR_FILTER_DLG_BUTTON_ALL_ON";
            this.btnAllOn.ticked = false;
            this.btnAllOn.ToneDown = false;
            this.btnAllOn.Universal = true;
            this.btnAllOn.UseVisualStyleBackColor = false;
            this.btnAllOn.Click += new System.EventHandler(this.btnAllOn_Click);
            // 
            // btnAllOff
            // 
            this.btnAllOff.BackColor = System.Drawing.Color.Transparent;
            this.btnAllOff.bSeton = false;
            this.btnAllOff.clickImage = ((System.Drawing.Image)(resources.GetObject("btnOK.clickImage")));
            this.btnAllOff.ePicerMode = LanveNor.Common.E_SELF_ADJ.E_SELF_ADJ_NONE;
            this.btnAllOff.FlatAppearance.BorderSize = 0;
            this.btnAllOff.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.btnAllOff.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnAllOff.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnAllOff.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnAllOff.ForeColor = System.Drawing.Color.White;
            this.btnAllOff.Location = new System.Drawing.Point(266, 362);
            this.btnAllOff.Name = "btnAllOff";
            this.btnAllOff.nonactive = ((System.Drawing.Image)(resources.GetObject("btnOK.nonactive")));
            this.btnAllOff.onrolloverImage = ((System.Drawing.Image)(resources.GetObject("btnOK.onrolloverImage")));
            this.btnAllOff.onStayImage = ((System.Drawing.Image)(resources.GetObject("btnOK.onStayImage")));
            this.btnAllOff.rolloverImage = ((System.Drawing.Image)(resources.GetObject("btnOK.rolloverImage")));
            this.btnAllOff.Size = new System.Drawing.Size(182, 22);
            this.btnAllOff.stayImage = ((System.Drawing.Image)(resources.GetObject("btnOK.stayImage")));
            this.btnAllOff.Tab = false;
            this.btnAllOff.TabIndex = 0;
            this.btnAllOff.TabStop = false;
            this.btnAllOff.Text = "E_STR_FILTER_DLG_BUTTON_ALL_OFF";
            this.btnAllOff.ticked = false;
            this.btnAllOff.ToneDown = false;
            this.btnAllOff.Universal = true;
            this.btnAllOff.UseVisualStyleBackColor = false;
            this.btnAllOff.Click += new System.EventHandler(this.btnAllOff_Click);
            // 
            // ctmDialogPanelBase
            // 
            this.ctmDialogPanelBase.BackgroundImage = LanveNor.Properties.Resources.filter_dialog;
            this.ctmDialogPanelBase.Controls.Add(this.ckbMark);
            this.ctmDialogPanelBase.Controls.Add(this.ckbMarkOn);
            this.ctmDialogPanelBase.Controls.Add(this.ckbMarkOff);
            this.ctmDialogPanelBase.Controls.Add(this.ckbMonochrome);
            this.ctmDialogPanelBase.Controls.Add(this.ckbMonochromeOn);
            this.ctmDialogPanelBase.Controls.Add(this.ckbMonochromeOff);
            this.ctmDialogPanelBase.Controls.Add(this.ckbLock);
            this.ctmDialogPanelBase.Controls.Add(this.ckbLockOn);
            this.ctmDialogPanelBase.Controls.Add(this.ckbLockOff);
            this.ctmDialogPanelBase.Controls.Add(this.ckbRate);
            this.ctmDialogPanelBase.Controls.Add(this.ckbRateFive);
            this.ctmDialogPanelBase.Controls.Add(this.ckbRateFour);
            this.ctmDialogPanelBase.Controls.Add(this.ckbRateThree);
            this.ctmDialogPanelBase.Controls.Add(this.ckbRateTwo);
            this.ctmDialogPanelBase.Controls.Add(this.ckbRateOne);
            this.ctmDialogPanelBase.Controls.Add(this.ckbRateNone);
            this.ctmDialogPanelBase.Controls.Add(this.ckbLabel);
            this.ctmDialogPanelBase.Controls.Add(this.ckbLabelRed);
            this.ctmDialogPanelBase.Controls.Add(this.ckbLabelYellow);
            this.ctmDialogPanelBase.Controls.Add(this.ckbLabelGreen);
            this.ctmDialogPanelBase.Controls.Add(this.ckbLabelBlue);
            this.ctmDialogPanelBase.Controls.Add(this.ckbLabelPurple);
            this.ctmDialogPanelBase.Controls.Add(this.ckbLabelNone);
            this.ctmDialogPanelBase.Controls.Add(this.ckbFile);
            this.ctmDialogPanelBase.Controls.Add(this.ckbFileX3F);
            this.ctmDialogPanelBase.Controls.Add(this.ckbFileX3I);
            this.ctmDialogPanelBase.Controls.Add(this.ckbFileTIFF);
            this.ctmDialogPanelBase.Controls.Add(this.ckbFileJPEG);
            this.ctmDialogPanelBase.Controls.Add(this.ckbFileDNG);
            this.ctmDialogPanelBase.Controls.Add(this.ckbFileAVI);
            this.ctmDialogPanelBase.Controls.Add(this.btnAllOn);
            this.ctmDialogPanelBase.Controls.Add(this.btnAllOff);
            this.ctmDialogPanelBase.Location = new System.Drawing.Point(0, 0);
            this.ctmDialogPanelBase.Name = "ctmDialogPanelBase";
            this.ctmDialogPanelBase.Size = new System.Drawing.Size(474, 454);
            this.ctmDialogPanelBase.TabIndex = 0;
            // 
            // FilterDialog
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(44)))), ((int)(((byte)(44)))), ((int)(((byte)(44)))));
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.ClientSize = new System.Drawing.Size(474, 454);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.ctmDialogPanelBase);
            this.Font = new System.Drawing.Font("Verdana", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FilterDialog";
            this.Text = "E_STR_FILTER_DLG";
            this.Load += new System.EventHandler(this.FilterDialog_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private LanveNor.Ui.Control.CtmCheckBox ckbMark;
        private LanveNor.Ui.Control.CtmCheckBox ckbMarkOn;
        private LanveNor.Ui.Control.CtmCheckBox ckbMarkOff;
        private LanveNor.Ui.Control.CtmCheckBox ckbMonochrome;
        private LanveNor.Ui.Control.CtmCheckBox ckbMonochromeOn;
        private LanveNor.Ui.Control.CtmCheckBox ckbMonochromeOff;
        private LanveNor.Ui.Control.CtmCheckBox ckbLock;
        private LanveNor.Ui.Control.CtmCheckBox ckbLockOn;
        private LanveNor.Ui.Control.CtmCheckBox ckbLockOff;
        private LanveNor.Ui.Control.CtmCheckBox ckbRate;
        private LanveNor.Ui.Control.CtmCheckBox ckbRateFive;
        private LanveNor.Ui.Control.CtmCheckBox ckbRateFour;
        private LanveNor.Ui.Control.CtmCheckBox ckbRateThree;
        private LanveNor.Ui.Control.CtmCheckBox ckbRateTwo;
        private LanveNor.Ui.Control.CtmCheckBox ckbRateOne;
        private LanveNor.Ui.Control.CtmCheckBox ckbRateNone;
        private LanveNor.Ui.Control.CtmCheckBox ckbLabel;
        private LanveNor.Ui.Control.CtmCheckBox ckbLabelRed;
        private LanveNor.Ui.Control.CtmCheckBox ckbLabelYellow;
        private LanveNor.Ui.Control.CtmCheckBox ckbLabelGreen;
        private LanveNor.Ui.Control.CtmCheckBox ckbLabelBlue;
        private LanveNor.Ui.Control.CtmCheckBox ckbLabelPurple;
        private LanveNor.Ui.Control.CtmCheckBox ckbLabelNone;
        private LanveNor.Ui.Control.CtmCheckBox ckbFile;
        private LanveNor.Ui.Control.CtmCheckBox ckbFileX3F;
        private LanveNor.Ui.Control.CtmCheckBox ckbFileX3I;
        private LanveNor.Ui.Control.CtmCheckBox ckbFileTIFF;
        private LanveNor.Ui.Control.CtmCheckBox ckbFileJPEG;
        private LanveNor.Ui.Control.CtmCheckBox ckbFileDNG;
        private LanveNor.Ui.Control.CtmCheckBox ckbFileAVI;
        private LanveNor.Ui.Control.CtmCmnButton btnAllOn;
        private LanveNor.Ui.Control.CtmCmnButton btnAllOff;
        private LanveNor.Ui.Control.CtmCmnButton btnOK;
        private LanveNor.Ui.Control.CtmCmnButton btnCancel;
        private System.Windows.Forms.Panel ctmDialogPanelBase;
    }
}
