namespace LanveNor.Ui.Forms
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using LanveNor.Ui.Control;
    using LanveNor.Ui.UiParts;

    partial class PrintReviewDialog
    {
        /// <summary>
        /// 必要なデザイナー変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private CtmCmnButton ctmButtonInfoPrintSetting;
        private CtmCmnButton     ctmButtonHeaderFooterSetting;
        private CtmCmnButton     ctmButtonPrintSetting;
        private CtmCmnButton     ctmButtonPrint;
        private CtmCmnButton     ctmBottonCancel;
        private CtmCheckBox      ctmCheckAutoSpin;
        private CtmCheckBox      ctmCheckAutoCrop;
        private CtmCheckBox      ctmCheckImgCount;
        private CtmCheckBox      ctmCheckHeadFooter;
        private CtmCheckBox      ctmCheckInfoPrint;
        public PrintPreviewControl      ppcPrintReview;
        private CtmTextStepper   ctmTextStepperPage;
        private CtmShadowLabel   ctmShadowLabelIFTitle;
        private CtmShadowLabel   ctmShadowLabelSourceSize;
        private CtmShadowLabel   ctmShadowFIPlural;
        private CtmShadowLabel   ctmShadowLabelX3FAdjust;
        private CtmShadowLabel   ctmShadowLabelColor;
        private CtmShadowLabel   ctmShadowLabelBW;
        private CtmShadowLabel   ctmShadowLabelPrintSetTitle;
        private CtmShadowLabel   ctmShadowLabelPrintSetSize;
        private CtmShadowLabel   ctmShadowLabelReviewTitle;
        private CtmShadowLabel   ctmShadowLabelPage;
        private CtmShadowLabel   ctmShadowLabelPaper;
        private CtmShadowLabel   ctmShadowLabelSizeMilli;
        private CtmShadowLabel   ctmShadowLabelSizeInchi;
        private CtmGroupBox      ctmGroupBoxOriginalImage;
        private CtmRadioButton   ctmRadioAll;
        private CtmRadioButton   ctmRadioSelect;
        private CtmRadioButton   ctmRadioMark;
        private CtmGroupBox      ctmGroupBoxX3FAdjust;
        private CtmRadioButton   ctmRadioCustom;
        private CtmRadioButton   ctmRadioAuto;
        private CtmRadioButton   ctmRadioX3F;
        private CtmComboBox      ctmComboCustomColor;
        private CtmComboBox      ctmComboCustomBw;
        private CtmComboBox      ctmComboPrintSize;
        private CtmComboBox      ctmComboImgCount;
        private CtmSppaSelectorH ctmSppaSelectorH1;
        private CtmShadowLabel   ctmShadowFIPlural2;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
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
        /// デザイナー サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディターで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PrintReviewDialog));
            this.ctmButtonInfoPrintSetting          = new LanveNor.Ui.Control.CtmCmnButton();
            this.ctmButtonHeaderFooterSetting       = new LanveNor.Ui.Control.CtmCmnButton();
            this.ctmButtonPrintSetting              = new LanveNor.Ui.Control.CtmCmnButton();
            this.ctmButtonPrint                     = new LanveNor.Ui.Control.CtmCmnButton();
            this.ctmBottonCancel                    = new LanveNor.Ui.Control.CtmCmnButton();
            this.ctmCheckAutoSpin                   = new LanveNor.Ui.Control.CtmCheckBox();
            this.ctmCheckAutoCrop                   = new LanveNor.Ui.Control.CtmCheckBox();
            this.ctmCheckImgCount                   = new LanveNor.Ui.Control.CtmCheckBox();
            this.ctmCheckHeadFooter                 = new LanveNor.Ui.Control.CtmCheckBox();
            this.ctmCheckInfoPrint                  = new LanveNor.Ui.Control.CtmCheckBox();
            this.ppcPrintReview                     = new System.Windows.Forms.PrintPreviewControl();
            this.ctmTextStepperPage                 = new LanveNor.Ui.Control.CtmTextStepper();
            this.ctmShadowLabelIFTitle              = new LanveNor.Ui.Control.CtmShadowLabel();
            this.ctmShadowLabelSourceSize           = new LanveNor.Ui.Control.CtmShadowLabel();
            this.ctmShadowFIPlural                  = new LanveNor.Ui.Control.CtmShadowLabel();
            this.ctmShadowLabelX3FAdjust            = new LanveNor.Ui.Control.CtmShadowLabel();
            this.ctmShadowLabelColor                = new LanveNor.Ui.Control.CtmShadowLabel();
            this.ctmShadowLabelBW                   = new LanveNor.Ui.Control.CtmShadowLabel();
            this.ctmShadowLabelPrintSetTitle        = new LanveNor.Ui.Control.CtmShadowLabel();
            this.ctmShadowLabelPrintSetSize         = new LanveNor.Ui.Control.CtmShadowLabel();
            this.ctmShadowLabelReviewTitle          = new LanveNor.Ui.Control.CtmShadowLabel();
            this.ctmShadowLabelPage                 = new LanveNor.Ui.Control.CtmShadowLabel();
            this.ctmShadowLabelPaper                = new LanveNor.Ui.Control.CtmShadowLabel();
            this.ctmShadowLabelSizeMilli            = new LanveNor.Ui.Control.CtmShadowLabel();
            this.ctmShadowLabelSizeInchi            = new LanveNor.Ui.Control.CtmShadowLabel();
            this.ctmGroupBoxOriginalImage           = new LanveNor.Ui.Control.CtmGroupBox();
            this.ctmRadioSelect                     = new LanveNor.Ui.Control.CtmRadioButton();
            this.ctmRadioMark                       = new LanveNor.Ui.Control.CtmRadioButton();
            this.ctmRadioAll                        = new LanveNor.Ui.Control.CtmRadioButton();
            this.ctmGroupBoxX3FAdjust               = new LanveNor.Ui.Control.CtmGroupBox();
            this.ctmRadioCustom                     = new LanveNor.Ui.Control.CtmRadioButton();
            this.ctmRadioAuto                       = new LanveNor.Ui.Control.CtmRadioButton();
            this.ctmRadioX3F                        = new LanveNor.Ui.Control.CtmRadioButton();
            this.ctmComboCustomColor                = new LanveNor.Ui.Control.CtmComboBox();
            this.ctmComboCustomBw                   = new LanveNor.Ui.Control.CtmComboBox();
            this.ctmComboPrintSize                  = new LanveNor.Ui.Control.CtmComboBox();
            this.ctmComboImgCount                   = new LanveNor.Ui.Control.CtmComboBox();
            this.ctmSppaSelectorH1                  = new LanveNor.Ui.UiParts.CtmSppaSelectorH();
            this.ctmShadowFIPlural2                 = new LanveNor.Ui.Control.CtmShadowLabel();
            this.ctmGroupBoxOriginalImage.SuspendLayout();
            this.ctmGroupBoxX3FAdjust.SuspendLayout();
            this.SuspendLayout();
            // 
            // ctmButtonInfoPrintSetting
            // 
            this.ctmButtonInfoPrintSetting.BackColor            = System.Drawing.Color.Transparent;
            this.ctmButtonInfoPrintSetting.bFocusedMouseOperation = false;
            this.ctmButtonInfoPrintSetting.bSeton               = false;
            this.ctmButtonInfoPrintSetting.clickImage           = ((System.Drawing.Image)(resources.GetObject("ctmButtonInfoPrintSetting.clickImage")));
            this.ctmButtonInfoPrintSetting.ePicerMode           = LanveNor.Common.E_SELF_ADJ.E_SELF_ADJ_NONE;
            this.ctmButtonInfoPrintSetting.FlatAppearance.BorderSize = 0;
            this.ctmButtonInfoPrintSetting.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.ctmButtonInfoPrintSetting.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.ctmButtonInfoPrintSetting.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.ctmButtonInfoPrintSetting.FlatStyle            = System.Windows.Forms.FlatStyle.Flat;
            this.ctmButtonInfoPrintSetting.Font                 = new System.Drawing.Font("Verdana", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ctmButtonInfoPrintSetting.ForeColor            = System.Drawing.Color.White;
            this.ctmButtonInfoPrintSetting.Location             = new System.Drawing.Point(223, 431);
            this.ctmButtonInfoPrintSetting.Name                 = "ctmButtonInfoPrintSetting";
            this.ctmButtonInfoPrintSetting.nonactive            = ((System.Drawing.Image)(resources.GetObject("ctmButtonInfoPrintSetting.nonactive")));
            this.ctmButtonInfoPrintSetting.onrolloverImage      = ((System.Drawing.Image)(resources.GetObject("ctmButtonInfoPrintSetting.onrolloverImage")));
            this.ctmButtonInfoPrintSetting.onStayImage          = ((System.Drawing.Image)(resources.GetObject("ctmButtonInfoPrintSetting.onStayImage")));
            this.ctmButtonInfoPrintSetting.rolloverImage        = ((System.Drawing.Image)(resources.GetObject("ctmButtonInfoPrintSetting.rolloverImage")));
            this.ctmButtonInfoPrintSetting.Size                 = new System.Drawing.Size(110, 22);
            this.ctmButtonInfoPrintSetting.stayImage            = ((System.Drawing.Image)(resources.GetObject("ctmButtonInfoPrintSetting.stayImage")));
            this.ctmButtonInfoPrintSetting.Tab                  = false;
            this.ctmButtonInfoPrintSetting.TabIndex             = 20;
            this.ctmButtonInfoPrintSetting.Text                 = "E_STR_PRINTDLG_PS_INFOSETTING";
            this.ctmButtonInfoPrintSetting.ticked               = false;
            this.ctmButtonInfoPrintSetting.ToneDown             = false;
            this.ctmButtonInfoPrintSetting.Universal            = true;
            this.ctmButtonInfoPrintSetting.UseVisualStyleBackColor = false;

            this.ctmButtonInfoPrintSetting.Click                += new System.EventHandler(this.btnPsInfosetting_Click);
            // 
            // ctmButtonHeaderFooterSetting
            // 
            this.ctmButtonHeaderFooterSetting.BackColor         = System.Drawing.Color.Transparent;
            this.ctmButtonHeaderFooterSetting.bFocusedMouseOperation = false;
            this.ctmButtonHeaderFooterSetting.bSeton            = false;
            this.ctmButtonHeaderFooterSetting.clickImage        = ((System.Drawing.Image)(resources.GetObject("ctmButtonHeaderFooterSetting.clickImage")));
            this.ctmButtonHeaderFooterSetting.ePicerMode        = LanveNor.Common.E_SELF_ADJ.E_SELF_ADJ_NONE;
            this.ctmButtonHeaderFooterSetting.FlatAppearance.BorderSize = 0;
            this.ctmButtonHeaderFooterSetting.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.ctmButtonHeaderFooterSetting.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.ctmButtonHeaderFooterSetting.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.ctmButtonHeaderFooterSetting.FlatStyle         = System.Windows.Forms.FlatStyle.Flat;
            this.ctmButtonHeaderFooterSetting.Font              = new System.Drawing.Font("Verdana", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ctmButtonHeaderFooterSetting.ForeColor         = System.Drawing.Color.White;
            this.ctmButtonHeaderFooterSetting.Location          = new System.Drawing.Point(223, 459);
            this.ctmButtonHeaderFooterSetting.Name              = "ctmButtonHeaderFooterSetting";
            this.ctmButtonHeaderFooterSetting.nonactive         = ((System.Drawing.Image)(resources.GetObject("ctmButtonHeaderFooterSetting.nonactive")));
            this.ctmButtonHeaderFooterSetting.onrolloverImage   = ((System.Drawing.Image)(resources.GetObject("ctmButtonHeaderFooterSetting.onrolloverImage")));
            this.ctmButtonHeaderFooterSetting.onStayImage       = ((System.Drawing.Image)(resources.GetObject("ctmButtonHeaderFooterSetting.onStayImage")));
            this.ctmButtonHeaderFooterSetting.rolloverImage     = ((System.Drawing.Image)(resources.GetObject("ctmButtonHeaderFooterSetting.rolloverImage")));
            this.ctmButtonHeaderFooterSetting.Size              = new System.Drawing.Size(110, 22);
            this.ctmButtonHeaderFooterSetting.stayImage         = ((System.Drawing.Image)(resources.GetObject("ctmButtonHeaderFooterSetting.stayImage")));
            this.ctmButtonHeaderFooterSetting.Tab               = false;
            this.ctmButtonHeaderFooterSetting.TabIndex          = 22;
            this.ctmButtonHeaderFooterSetting.Text              = "E_STR_PRINTDLG_PS_INFOSETTING";
            this.ctmButtonHeaderFooterSetting.ticked            = false;
            this.ctmButtonHeaderFooterSetting.ToneDown          = false;
            this.ctmButtonHeaderFooterSetting.Universal         = true;
            this.ctmButtonHeaderFooterSetting.UseVisualStyleBackColor = false;
            
            this.ctmButtonHeaderFooterSetting.Click             += new System.EventHandler(this.btnPsHeadsetting_Click);
            // 
            // ctmButtonPrintSetting
            // 
            this.ctmButtonPrintSetting.BackColor                = System.Drawing.Color.Transparent;
            this.ctmButtonPrintSetting.bFocusedMouseOperation = false;
            this.ctmButtonPrintSetting.bSeton                   = false;
            this.ctmButtonPrintSetting.clickImage               = ((System.Drawing.Image)(resources.GetObject("ctmButtonPrintSetting.clickImage")));
            this.ctmButtonPrintSetting.ePicerMode               = LanveNor.Common.E_SELF_ADJ.E_SELF_ADJ_NONE;
            this.ctmButtonPrintSetting.FlatAppearance.BorderSize = 0;
            this.ctmButtonPrintSetting.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.ctmButtonPrintSetting.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.ctmButtonPrintSetting.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.ctmButtonPrintSetting.FlatStyle                = System.Windows.Forms.FlatStyle.Flat;
            this.ctmButtonPrintSetting.Font                     = new System.Drawing.Font("Verdana", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ctmButtonPrintSetting.ForeColor                = System.Drawing.Color.White;
            this.ctmButtonPrintSetting.Location                 = new System.Drawing.Point(100, 500);
            this.ctmButtonPrintSetting.Name                     = "ctmButtonPrintSetting";
            this.ctmButtonPrintSetting.nonactive                = ((System.Drawing.Image)(resources.GetObject("ctmButtonPrintSetting.nonactive")));
            this.ctmButtonPrintSetting.onrolloverImage          = ((System.Drawing.Image)(resources.GetObject("ctmButtonPrintSetting.onrolloverImage")));
            this.ctmButtonPrintSetting.onStayImage              = ((System.Drawing.Image)(resources.GetObject("ctmButtonPrintSetting.onStayImage")));
            this.ctmButtonPrintSetting.rolloverImage            = ((System.Drawing.Image)(resources.GetObject("ctmButtonPrintSetting.rolloverImage")));
            this.ctmButtonPrintSetting.Size                     = new System.Drawing.Size(140, 22);
            this.ctmButtonPrintSetting.stayImage                = ((System.Drawing.Image)(resources.GetObject("ctmButtonPrintSetting.stayImage")));
            this.ctmButtonPrintSetting.Tab                      = false;
            this.ctmButtonPrintSetting.TabIndex                 = 30;
            this.ctmButtonPrintSetting.Text                     = "E_STR_PRINTDLG_BTN_PS";
            this.ctmButtonPrintSetting.ticked                   = false;
            this.ctmButtonPrintSetting.ToneDown                 = false;
            this.ctmButtonPrintSetting.Universal                = true;
            this.ctmButtonPrintSetting.UseVisualStyleBackColor = false;
            this.ctmButtonPrintSetting.Click                    += new System.EventHandler(this.btnPs_Click);
            // 
            // ctmButtonPrint
            // 
            this.ctmButtonPrint.BackColor                       = System.Drawing.Color.Transparent;
            this.ctmButtonPrint.bFocusedMouseOperation          = false;
            this.ctmButtonPrint.bSeton                          = false;
            this.ctmButtonPrint.clickImage                      = ((System.Drawing.Image)(resources.GetObject("ctmButtonPrint.clickImage")));
            this.ctmButtonPrint.ePicerMode                      = LanveNor.Common.E_SELF_ADJ.E_SELF_ADJ_NONE;
            this.ctmButtonPrint.FlatAppearance.BorderSize       = 0;
            this.ctmButtonPrint.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.ctmButtonPrint.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.ctmButtonPrint.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.ctmButtonPrint.FlatStyle                       = System.Windows.Forms.FlatStyle.Flat;
            this.ctmButtonPrint.Font                            = new System.Drawing.Font("Verdana", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ctmButtonPrint.ForeColor                       = System.Drawing.Color.White;
            this.ctmButtonPrint.Location                        = new System.Drawing.Point(431, 500);
            this.ctmButtonPrint.Name                            = "ctmButtonPrint";
            this.ctmButtonPrint.nonactive                       = ((System.Drawing.Image)(resources.GetObject("ctmButtonPrint.nonactive")));
            this.ctmButtonPrint.onrolloverImage                 = ((System.Drawing.Image)(resources.GetObject("ctmButtonPrint.onrolloverImage")));
            this.ctmButtonPrint.onStayImage                     = ((System.Drawing.Image)(resources.GetObject("ctmButtonPrint.onStayImage")));
            this.ctmButtonPrint.rolloverImage                   = ((System.Drawing.Image)(resources.GetObject("ctmButtonPrint.rolloverImage")));
            this.ctmButtonPrint.Size                            = new System.Drawing.Size(109, 22);
            this.ctmButtonPrint.stayImage                       = ((System.Drawing.Image)(resources.GetObject("ctmButtonPrint.stayImage")));
            this.ctmButtonPrint.Tab                             = false;
            this.ctmButtonPrint.TabIndex                        = 31;
            this.ctmButtonPrint.Text                            = "E_STR_PRINTDLG_BTN_PRINT";
            this.ctmButtonPrint.ticked                          = false;
            this.ctmButtonPrint.ToneDown                        = false;
            this.ctmButtonPrint.Universal                       = true;
            this.ctmButtonPrint.UseVisualStyleBackColor         = false;

            this.ctmButtonPrint.Click                           += new System.EventHandler(this.btnPrint_Click);
            // 
            // ctmBottonCancel
            // 
            this.ctmBottonCancel.BackColor                      = System.Drawing.Color.Transparent;
            this.ctmBottonCancel.bFocusedMouseOperation = false;
            this.ctmBottonCancel.bSeton                         = false;
            this.ctmBottonCancel.clickImage                     = ((System.Drawing.Image)(resources.GetObject("ctmBottonCancel.clickImage")));
            this.ctmBottonCancel.ePicerMode                     = LanveNor.Common.E_SELF_ADJ.E_SELF_ADJ_NONE;
            this.ctmBottonCancel.FlatAppearance.BorderSize      = 0;
            this.ctmBottonCancel.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.ctmBottonCancel.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.ctmBottonCancel.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.ctmBottonCancel.FlatStyle                      = System.Windows.Forms.FlatStyle.Flat;
            this.ctmBottonCancel.Font                           = new System.Drawing.Font("Verdana", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ctmBottonCancel.ForeColor                      = System.Drawing.Color.White;
            this.ctmBottonCancel.Location                       = new System.Drawing.Point(546, 500);
            this.ctmBottonCancel.Name                           = "ctmBottonCancel";
            this.ctmBottonCancel.nonactive                      = ((System.Drawing.Image)(resources.GetObject("ctmBottonCancel.nonactive")));
            this.ctmBottonCancel.onrolloverImage                = ((System.Drawing.Image)(resources.GetObject("ctmBottonCancel.onrolloverImage")));
            this.ctmBottonCancel.onStayImage                    = ((System.Drawing.Image)(resources.GetObject("ctmBottonCancel.onStayImage")));
            this.ctmBottonCancel.rolloverImage                  = ((System.Drawing.Image)(resources.GetObject("ctmBottonCancel.rolloverImage")));
            this.ctmBottonCancel.Size                           = new System.Drawing.Size(109, 22);
            this.ctmBottonCancel.stayImage                      = ((System.Drawing.Image)(resources.GetObject("ctmBottonCancel.stayImage")));
            this.ctmBottonCancel.Tab                            = false;
            this.ctmBottonCancel.TabIndex                       = 32;
            this.ctmBottonCancel.Text                           = "E_STR_PRINTDLG_BTN_CANCEL";
            this.ctmBottonCancel.ticked                         = false;
            this.ctmBottonCancel.ToneDown                       = false;
            this.ctmBottonCancel.Universal                      = true;
            this.ctmBottonCancel.UseVisualStyleBackColor        = false;

            this.ctmBottonCancel.Click                          += new System.EventHandler(this.btnCancel_Click);
            // 
            // ctmCheckAutoSpin
            // 
            this.ctmCheckAutoSpin.BackColor                     = System.Drawing.Color.Transparent;
            this.ctmCheckAutoSpin.Checked                       = false;
            this.ctmCheckAutoSpin.Font                          = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ctmCheckAutoSpin.ForeColor                     = System.Drawing.Color.White;
            this.ctmCheckAutoSpin.Image                         = ((System.Drawing.Image)(resources.GetObject("ctmCheckAutoSpin.Image")));
            this.ctmCheckAutoSpin.Location                      = new System.Drawing.Point(29, 355);
            this.ctmCheckAutoSpin.Name                          = "ctmCheckAutoSpin";
            this.ctmCheckAutoSpin.Size                          = new System.Drawing.Size(185, 15);
            this.ctmCheckAutoSpin.TabIndex                      = 15;

            this.ctmCheckAutoSpin.CheckedChanged                += new LanveNor.Ui.Control.CtmCheckBox.CheckBoxEventHandler(this.ckbPsAutospin_CheckedChanged);
            // 
            // ctmCheckAutoCrop
            // 
            this.ctmCheckAutoCrop.BackColor                     = System.Drawing.Color.Transparent;
            this.ctmCheckAutoCrop.Checked                       = false;
            this.ctmCheckAutoCrop.Font                          = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ctmCheckAutoCrop.ForeColor                     = System.Drawing.Color.White;
            this.ctmCheckAutoCrop.Image                         = ((System.Drawing.Image)(resources.GetObject("ctmCheckAutoCrop.Image")));
            this.ctmCheckAutoCrop.Location                      = new System.Drawing.Point(29, 375);
            this.ctmCheckAutoCrop.Name                          = "ctmCheckAutoCrop";
            this.ctmCheckAutoCrop.Size                          = new System.Drawing.Size(185, 15);
            this.ctmCheckAutoCrop.TabIndex                      = 16;

            // 
            // ctmCheckImgCount
            // 
            this.ctmCheckImgCount.BackColor                     = System.Drawing.Color.Transparent;
            this.ctmCheckImgCount.Checked                       = false;
            this.ctmCheckImgCount.Font                          = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ctmCheckImgCount.ForeColor                     = System.Drawing.Color.White;
            this.ctmCheckImgCount.Image                         = ((System.Drawing.Image)(resources.GetObject("ctmCheckImgCount.Image")));
            this.ctmCheckImgCount.Location                      = new System.Drawing.Point(29, 407);
            this.ctmCheckImgCount.Name                          = "ctmCheckImgCount";
            this.ctmCheckImgCount.Size                          = new System.Drawing.Size(185, 15);
            this.ctmCheckImgCount.TabIndex                      = 17;

            this.ctmCheckImgCount.CheckedChanged                += new LanveNor.Ui.Control.CtmCheckBox.CheckBoxEventHandler(this.ckbPsImgcnt_CheckedChanged);
            // 
            // ctmCheckHeadFooter
            // 
            this.ctmCheckHeadFooter.BackColor                   = System.Drawing.Color.Transparent;
            this.ctmCheckHeadFooter.Checked                     = false;
            this.ctmCheckHeadFooter.Font                        = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ctmCheckHeadFooter.ForeColor                   = System.Drawing.Color.White;
            this.ctmCheckHeadFooter.Image                       = ((System.Drawing.Image)(resources.GetObject("ctmCheckHeadFooter.Image")));
            this.ctmCheckHeadFooter.Location                    = new System.Drawing.Point(29, 462);
            this.ctmCheckHeadFooter.Name                        = "ctmCheckHeadFooter";
            this.ctmCheckHeadFooter.Size                        = new System.Drawing.Size(194, 19);
            this.ctmCheckHeadFooter.TabIndex                    = 21;

            this.ctmCheckHeadFooter.CheckedChanged              += new LanveNor.Ui.Control.CtmCheckBox.CheckBoxEventHandler(this.ckbPsHeadprint_CheckedChanged);
            // 
            // ctmCheckInfoPrint
            // 
            this.ctmCheckInfoPrint.BackColor                    = System.Drawing.Color.Transparent;
            this.ctmCheckInfoPrint.Checked                      = false;
            this.ctmCheckInfoPrint.Font                         = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ctmCheckInfoPrint.ForeColor                    = System.Drawing.Color.White;
            this.ctmCheckInfoPrint.Image                        = ((System.Drawing.Image)(resources.GetObject("ctmCheckInfoPrint.Image")));
            this.ctmCheckInfoPrint.Location                     = new System.Drawing.Point(29, 434);
            this.ctmCheckInfoPrint.Name                         = "ctmCheckInfoPrint";
            this.ctmCheckInfoPrint.Size                         = new System.Drawing.Size(185, 15);
            this.ctmCheckInfoPrint.TabIndex                     = 19;
            this.ctmCheckInfoPrint.CheckedChanged               += new LanveNor.Ui.Control.CtmCheckBox.CheckBoxEventHandler(this.ckbPsInfoprint_CheckedChanged);
            // 
            // ppcPrintReview
            // 
            
            this.ppcPrintReview.Location                        = new System.Drawing.Point(405, 82);
            this.ppcPrintReview.Name                            = "ppcPrintReview";
            this.ppcPrintReview.Size                            = new System.Drawing.Size(264, 373);
            this.ppcPrintReview.TabIndex                        = 26;
            // 
            // ctmTextStepperPage
            // 
            this.ctmTextStepperPage.AfterFitIn                  = true;
            this.ctmTextStepperPage.bClickLoop                  = false;
            this.ctmTextStepperPage.bStepPointMode              = false;
            this.ctmTextStepperPage.bMwStepMode                 = false;
            this.ctmTextStepperPage.ButtonSize                  = LanveNor.Common.EmButtonSize.X100;
            this.ctmTextStepperPage.ctmEnabled                  = true;
            this.ctmTextStepperPage.ctmViewStatus               = true;
            this.ctmTextStepperPage.fMagnification              = 0F;
            this.ctmTextStepperPage.ForeColorBase               = System.Drawing.Color.White;
            this.ctmTextStepperPage.ForeColorDisabled           = System.Drawing.Color.FromArgb(((int)(((byte)(71)))), ((int)(((byte)(71)))), ((int)(((byte)(71)))));
            this.ctmTextStepperPage.ForeColorEnabled            = System.Drawing.Color.White;
            this.ctmTextStepperPage.IntValue                    = 50;
            this.ctmTextStepperPage.lblWidth                    = 52;
            this.ctmTextStepperPage.Location                    = new System.Drawing.Point(406, 42);
            this.ctmTextStepperPage.MaxValue                    = 100;
            this.ctmTextStepperPage.MinValue                    = 1;
            this.ctmTextStepperPage.Name                        = "ctmTextStepperPage";
            this.ctmTextStepperPage.Size                        = new System.Drawing.Size(89, 18);
            this.ctmTextStepperPage.TabIndex                    = 25;
            this.ctmTextStepperPage.TextName                    = new System.Drawing.Font("Verdana", 9F);
            this.ctmTextStepperPage.TextSize                    = 9F;
            this.ctmTextStepperPage.TickMarksCount              = 1;

            this.ctmTextStepperPage.ClickBtnEvt                 += new LanveNor.Ui.Control.CtmTextStepper.ClickBtnHandler(this.ctmTextStepperPage_ClickBtnEvt);
            // 
            // ctmShadowLabelIFTitle
            // 
            this.ctmShadowLabelIFTitle.BackColor                = System.Drawing.Color.Transparent;
            this.ctmShadowLabelIFTitle.fAlignment               = 0F;
            this.ctmShadowLabelIFTitle.Location                 = new System.Drawing.Point(3, 6);
            this.ctmShadowLabelIFTitle.Name                     = "ctmShadowLabelIFTitle";
            this.ctmShadowLabelIFTitle.Shadow                   = true;
            this.ctmShadowLabelIFTitle.Size                     = new System.Drawing.Size(340, 23);
            this.ctmShadowLabelIFTitle.TabIndex                 = 1;
            this.ctmShadowLabelIFTitle.Text                     = "E_STR_PRINTDLG_IF_TITLE";
            this.ctmShadowLabelIFTitle.TextAlign                = System.Windows.Forms.HorizontalAlignment.Left;
            this.ctmShadowLabelIFTitle.TextColor                = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.ctmShadowLabelIFTitle.TextFont                 = new System.Drawing.Font("Verdana", 7F);
            // 
            // ctmShadowLabelSourceSize
            // 
            this.ctmShadowLabelSourceSize.BackColor             = System.Drawing.Color.Transparent;
            this.ctmShadowLabelSourceSize.fAlignment            = 0F;
            this.ctmShadowLabelSourceSize.Location              = new System.Drawing.Point(47, 100);
            this.ctmShadowLabelSourceSize.Name                  = "ctmShadowLabelSourceSize";
            this.ctmShadowLabelSourceSize.Shadow                = true;
            this.ctmShadowLabelSourceSize.Size                  = new System.Drawing.Size(85, 15);
            this.ctmShadowLabelSourceSize.TabIndex              = 3;
            this.ctmShadowLabelSourceSize.Text                  = "E_STR_PRINTDLG_IF_SOURCESIZE";
            this.ctmShadowLabelSourceSize.TextAlign             = System.Windows.Forms.HorizontalAlignment.Left;
            this.ctmShadowLabelSourceSize.TextColor             = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.ctmShadowLabelSourceSize.TextFont              = new System.Drawing.Font("Verdana", 7F);
            // 
            // ctmShadowFIPlural
            // 
            this.ctmShadowFIPlural.BackColor                    = System.Drawing.Color.Transparent;
            this.ctmShadowFIPlural.fAlignment                   = 0F;
            this.ctmShadowFIPlural.Location                     = new System.Drawing.Point(135, 100);
            this.ctmShadowFIPlural.Name                         = "ctmShadowFIPlural";
            this.ctmShadowFIPlural.Shadow                       = true;
            this.ctmShadowFIPlural.Size                         = new System.Drawing.Size(208, 14);
            this.ctmShadowFIPlural.TabIndex                     = 4;
            this.ctmShadowFIPlural.Text                         = "E_STR_SAVEDLG_FI_PLURAL";
            this.ctmShadowFIPlural.TextAlign                    = System.Windows.Forms.HorizontalAlignment.Left;
            this.ctmShadowFIPlural.TextColor                    = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.ctmShadowFIPlural.TextFont                     = new System.Drawing.Font("Verdana", 7F);
            // 
            // ctmShadowLabelX3FAdjust
            // 
            this.ctmShadowLabelX3FAdjust.BackColor              = System.Drawing.Color.Transparent;
            this.ctmShadowLabelX3FAdjust.fAlignment             = 0F;
            this.ctmShadowLabelX3FAdjust.Location               = new System.Drawing.Point(3, 141);
            this.ctmShadowLabelX3FAdjust.Name                   = "ctmShadowLabelX3FAdjust";
            this.ctmShadowLabelX3FAdjust.Shadow                 = true;
            this.ctmShadowLabelX3FAdjust.Size                   = new System.Drawing.Size(307, 17);
            this.ctmShadowLabelX3FAdjust.TabIndex               = 6;
            this.ctmShadowLabelX3FAdjust.Text                   = "E_STR_PRINTDLG_X3FADJ_TITLE";
            this.ctmShadowLabelX3FAdjust.TextAlign              = System.Windows.Forms.HorizontalAlignment.Left;
            this.ctmShadowLabelX3FAdjust.TextColor              = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.ctmShadowLabelX3FAdjust.TextFont               = new System.Drawing.Font("Verdana", 7F);
            // 
            // ctmShadowLabelColor
            // 
            this.ctmShadowLabelColor.BackColor                  = System.Drawing.Color.Transparent;
            this.ctmShadowLabelColor.fAlignment                 = 0F;
            this.ctmShadowLabelColor.Location                   = new System.Drawing.Point(127, 218);
            this.ctmShadowLabelColor.Name                       = "ctmShadowLabelColor";
            this.ctmShadowLabelColor.Shadow                     = true;
            this.ctmShadowLabelColor.Size                       = new System.Drawing.Size(45, 22);
            this.ctmShadowLabelColor.TabIndex                   = 8;
            this.ctmShadowLabelColor.Text                       = "E_STR_PRINTDLG_CUSTOM_COLOR";
            this.ctmShadowLabelColor.TextAlign                  = System.Windows.Forms.HorizontalAlignment.Right;
            this.ctmShadowLabelColor.TextColor                  = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.ctmShadowLabelColor.TextFont                   = new System.Drawing.Font("Verdana", 7F);
            // 
            // ctmShadowLabelBW
            // 
            this.ctmShadowLabelBW.BackColor                     = System.Drawing.Color.Transparent;
            this.ctmShadowLabelBW.fAlignment                    = 0F;
            this.ctmShadowLabelBW.Location                      = new System.Drawing.Point(26, 243);
            this.ctmShadowLabelBW.Name                          = "ctmShadowLabelBW";
            this.ctmShadowLabelBW.Shadow                        = true;
            this.ctmShadowLabelBW.Size                          = new System.Drawing.Size(146, 22);
            this.ctmShadowLabelBW.TabIndex                      = 10;
            this.ctmShadowLabelBW.Text                          = "E_STR_PRINTDLG_CUSTOM_BW";
            this.ctmShadowLabelBW.TextAlign                     = System.Windows.Forms.HorizontalAlignment.Right;
            this.ctmShadowLabelBW.TextColor                     = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.ctmShadowLabelBW.TextFont                      = new System.Drawing.Font("Verdana", 7F);
            // 
            // ctmShadowLabelPrintSetTitle
            // 
            this.ctmShadowLabelPrintSetTitle.BackColor          = System.Drawing.Color.Transparent;
            this.ctmShadowLabelPrintSetTitle.fAlignment         = 0F;
            this.ctmShadowLabelPrintSetTitle.Location           = new System.Drawing.Point(3, 282);
            this.ctmShadowLabelPrintSetTitle.Name               = "ctmShadowLabelPrintSetTitle";
            this.ctmShadowLabelPrintSetTitle.Shadow             = true;
            this.ctmShadowLabelPrintSetTitle.Size               = new System.Drawing.Size(340, 23);
            this.ctmShadowLabelPrintSetTitle.TabIndex           = 12;
            this.ctmShadowLabelPrintSetTitle.Text               = "E_STR_PRINTDLG_PS_TITLE";
            this.ctmShadowLabelPrintSetTitle.TextAlign          = System.Windows.Forms.HorizontalAlignment.Left;
            this.ctmShadowLabelPrintSetTitle.TextColor          = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.ctmShadowLabelPrintSetTitle.TextFont           = new System.Drawing.Font("Verdana", 7F);
            // 
            // ctmShadowLabelPrintSetSize
            // 
            this.ctmShadowLabelPrintSetSize.BackColor           = System.Drawing.Color.Transparent;
            this.ctmShadowLabelPrintSetSize.fAlignment          = 0F;
            this.ctmShadowLabelPrintSetSize.Location            = new System.Drawing.Point(6, 323);
            this.ctmShadowLabelPrintSetSize.Name                = "ctmShadowLabelPrintSetSize";
            this.ctmShadowLabelPrintSetSize.Shadow              = true;
            this.ctmShadowLabelPrintSetSize.Size                = new System.Drawing.Size(115, 15);
            this.ctmShadowLabelPrintSetSize.TabIndex            = 13;
            this.ctmShadowLabelPrintSetSize.Text                = "E_STR_PRINTDLG_PS_SIZE";
            this.ctmShadowLabelPrintSetSize.TextAlign           = System.Windows.Forms.HorizontalAlignment.Right;
            this.ctmShadowLabelPrintSetSize.TextColor           = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.ctmShadowLabelPrintSetSize.TextFont            = new System.Drawing.Font("Verdana", 7F);
            // 
            // ctmShadowLabelReviewTitle
            // 
            this.ctmShadowLabelReviewTitle.BackColor            = System.Drawing.Color.Transparent;
            this.ctmShadowLabelReviewTitle.fAlignment           = 0F;
            this.ctmShadowLabelReviewTitle.Location             = new System.Drawing.Point(345, 6);
            this.ctmShadowLabelReviewTitle.Name                 = "ctmShadowLabelReviewTitle";
            this.ctmShadowLabelReviewTitle.Shadow               = true;
            this.ctmShadowLabelReviewTitle.Size                 = new System.Drawing.Size(387, 23);
            this.ctmShadowLabelReviewTitle.TabIndex             = 23;
            this.ctmShadowLabelReviewTitle.Text                 = "E_STR_PRINTDLG_PR_TITLE";
            this.ctmShadowLabelReviewTitle.TextAlign            = System.Windows.Forms.HorizontalAlignment.Left;
            this.ctmShadowLabelReviewTitle.TextColor            = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.ctmShadowLabelReviewTitle.TextFont             = new System.Drawing.Font("Verdana", 7F);
            // 
            // ctmShadowLabelPage
            // 
            this.ctmShadowLabelPage.BackColor                   = System.Drawing.Color.Transparent;
            this.ctmShadowLabelPage.fAlignment                  = 0F;
            this.ctmShadowLabelPage.Location                    = new System.Drawing.Point(345, 42);
            this.ctmShadowLabelPage.Name                        = "ctmShadowLabelPage";
            this.ctmShadowLabelPage.Shadow                      = true;
            this.ctmShadowLabelPage.Size                        = new System.Drawing.Size(58, 15);
            this.ctmShadowLabelPage.TabIndex                    = 24;
            this.ctmShadowLabelPage.Text                        = "E_STR_PRINTDLG_PR_PAGE";
            this.ctmShadowLabelPage.TextAlign                   = System.Windows.Forms.HorizontalAlignment.Right;
            this.ctmShadowLabelPage.TextColor                   = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.ctmShadowLabelPage.TextFont                    = new System.Drawing.Font("Verdana", 7F);
            // 
            // ctmShadowLabelPaper
            // 
            this.ctmShadowLabelPaper.BackColor                  = System.Drawing.Color.Transparent;
            this.ctmShadowLabelPaper.fAlignment                 = 0F;
            this.ctmShadowLabelPaper.Location                   = new System.Drawing.Point(495, 42);
            this.ctmShadowLabelPaper.Name                       = "ctmShadowLabelPaper";
            this.ctmShadowLabelPaper.Shadow                     = true;
            this.ctmShadowLabelPaper.Size                       = new System.Drawing.Size(78, 18);
            this.ctmShadowLabelPaper.TabIndex                   = 27;
            this.ctmShadowLabelPaper.Text                       = "E_STR_PRINTDLG_PR_PAPER";
            this.ctmShadowLabelPaper.TextAlign                  = System.Windows.Forms.HorizontalAlignment.Right;
            this.ctmShadowLabelPaper.TextColor                  = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.ctmShadowLabelPaper.TextFont                   = new System.Drawing.Font("Verdana", 7F);
            // 
            // ctmShadowLabelSizeMilli
            // 
            this.ctmShadowLabelSizeMilli.BackColor              = System.Drawing.Color.Transparent;
            this.ctmShadowLabelSizeMilli.fAlignment             = 0F;
            this.ctmShadowLabelSizeMilli.Location               = new System.Drawing.Point(586, 42);
            this.ctmShadowLabelSizeMilli.Name                   = "ctmShadowLabelSizeMilli";
            this.ctmShadowLabelSizeMilli.Shadow                 = true;
            this.ctmShadowLabelSizeMilli.Size                   = new System.Drawing.Size(97, 17);
            this.ctmShadowLabelSizeMilli.TabIndex               = 28;
            this.ctmShadowLabelSizeMilli.TextAlign              = System.Windows.Forms.HorizontalAlignment.Right;
            this.ctmShadowLabelSizeMilli.TextColor              = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.ctmShadowLabelSizeMilli.TextFont               = new System.Drawing.Font("Verdana", 7F);
            // 
            // ctmShadowLabelSizeInchi
            // 
            this.ctmShadowLabelSizeInchi.BackColor              = System.Drawing.Color.Transparent;
            this.ctmShadowLabelSizeInchi.fAlignment             = 0F;
            this.ctmShadowLabelSizeInchi.Location               = new System.Drawing.Point(585, 61);
            this.ctmShadowLabelSizeInchi.Name                   = "ctmShadowLabelSizeInchi";
            this.ctmShadowLabelSizeInchi.Shadow                 = true;
            this.ctmShadowLabelSizeInchi.Size                   = new System.Drawing.Size(84, 15);
            this.ctmShadowLabelSizeInchi.TabIndex               = 29;
            this.ctmShadowLabelSizeInchi.TextAlign              = System.Windows.Forms.HorizontalAlignment.Right;
            this.ctmShadowLabelSizeInchi.TextColor              = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.ctmShadowLabelSizeInchi.TextFont               = new System.Drawing.Font("Verdana", 7F);
            // 
            // ctmGroupBoxOriginalImage
            // 
            this.ctmGroupBoxOriginalImage.BackColor             = System.Drawing.Color.Transparent;
            this.ctmGroupBoxOriginalImage.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.ctmGroupBoxOriginalImage.Controls.Add(this.ctmRadioSelect);
            this.ctmGroupBoxOriginalImage.Controls.Add(this.ctmRadioMark);
            this.ctmGroupBoxOriginalImage.Controls.Add(this.ctmRadioAll);
            this.ctmGroupBoxOriginalImage.Location              = new System.Drawing.Point(26, 38);
            this.ctmGroupBoxOriginalImage.Name                  = "ctmGroupBoxOriginalImage";
            this.ctmGroupBoxOriginalImage.Size                  = new System.Drawing.Size(307, 67);
            this.ctmGroupBoxOriginalImage.TabIndex              = 2;
            this.ctmGroupBoxOriginalImage.TabStop               = false;
            // 
            // ctmRadioSelect
            // 
            this.ctmRadioSelect.BackColor                       = System.Drawing.Color.Transparent;
            this.ctmRadioSelect.BackgroundImage                 = ((System.Drawing.Image)(resources.GetObject("ctmRadioSelect.BackgroundImage")));
            this.ctmRadioSelect.BackgroundImageLayout           = System.Windows.Forms.ImageLayout.None;
            this.ctmRadioSelect.bBackGroundImage                = true;
            this.ctmRadioSelect.Checked                         = false;
            this.ctmRadioSelect.Font                            = new System.Drawing.Font("Verdana", 7F);
            this.ctmRadioSelect.ForeColor                       = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.ctmRadioSelect.Location                        = new System.Drawing.Point(0, 44);
            this.ctmRadioSelect.Name                            = "ctmRadioSelect";
            this.ctmRadioSelect.SelectImage                     = ((System.Drawing.Image)(resources.GetObject("ctmRadioSelect.SelectImage")));
            this.ctmRadioSelect.Shadow                          = true;
            this.ctmRadioSelect.Size                            = new System.Drawing.Size(307, 17);
            this.ctmRadioSelect.TabIndex                        = 2;
            this.ctmRadioSelect.Text                            = "E_STR_PRINTDLG_IF_SELECT";
            this.ctmRadioSelect.TextAlign                       = System.Windows.Forms.HorizontalAlignment.Left;
            this.ctmRadioSelect.usItemNo                        = ((ushort)(0));
            // 
            // ctmRadioMark
            // 
            this.ctmRadioMark.BackColor                         = System.Drawing.Color.Transparent;
            this.ctmRadioMark.BackgroundImage                   = ((System.Drawing.Image)(resources.GetObject("ctmRadioMark.BackgroundImage")));
            this.ctmRadioMark.BackgroundImageLayout             = System.Windows.Forms.ImageLayout.None;
            this.ctmRadioMark.bBackGroundImage                  = true;
            this.ctmRadioMark.Checked                           = false;
            this.ctmRadioMark.Font                              = new System.Drawing.Font("Verdana", 7F);
            this.ctmRadioMark.ForeColor                         = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.ctmRadioMark.Location                          = new System.Drawing.Point(0, 24);
            this.ctmRadioMark.Name                              = "ctmRadioMark";
            this.ctmRadioMark.SelectImage                       = ((System.Drawing.Image)(resources.GetObject("ctmRadioMark.SelectImage")));
            this.ctmRadioMark.Shadow                            = true;
            this.ctmRadioMark.Size                              = new System.Drawing.Size(307, 17);
            this.ctmRadioMark.TabIndex                          = 1;
            this.ctmRadioMark.Text                              = "E_STR_PRINTDLG_IF_MARK";
            this.ctmRadioMark.TextAlign                         = System.Windows.Forms.HorizontalAlignment.Left;
            this.ctmRadioMark.usItemNo                          = ((ushort)(0));
            // 
            // ctmRadioAll
            // 
            this.ctmRadioAll.BackColor                          = System.Drawing.Color.Transparent;
            this.ctmRadioAll.BackgroundImage                    = ((System.Drawing.Image)(resources.GetObject("ctmRadioAll.BackgroundImage")));
            this.ctmRadioAll.BackgroundImageLayout              = System.Windows.Forms.ImageLayout.None;
            this.ctmRadioAll.bBackGroundImage                   = true;
            this.ctmRadioAll.Checked                            = false;
            this.ctmRadioAll.Font                               = new System.Drawing.Font("Verdana", 7F);
            this.ctmRadioAll.ForeColor                          = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.ctmRadioAll.Location                           = new System.Drawing.Point(0, 4);
            this.ctmRadioAll.Name                               = "ctmRadioAll";
            this.ctmRadioAll.SelectImage                        = ((System.Drawing.Image)(resources.GetObject("ctmRadioAll.SelectImage")));
            this.ctmRadioAll.Shadow                             = true;
            this.ctmRadioAll.Size                               = new System.Drawing.Size(307, 17);
            this.ctmRadioAll.TabIndex                           = 0;
            this.ctmRadioAll.Text                               = "E_STR_PRINTDLG_IF_ALL";
            this.ctmRadioAll.TextAlign                          = System.Windows.Forms.HorizontalAlignment.Left;
            this.ctmRadioAll.usItemNo                           = ((ushort)(0));
            // 
            // ctmGroupBoxX3FAdjust
            // 
            this.ctmGroupBoxX3FAdjust.BackColor                 = System.Drawing.Color.Transparent;
            this.ctmGroupBoxX3FAdjust.BackgroundImageLayout     = System.Windows.Forms.ImageLayout.None;
            this.ctmGroupBoxX3FAdjust.Controls.Add(this.ctmRadioCustom);
            this.ctmGroupBoxX3FAdjust.Controls.Add(this.ctmRadioAuto);
            this.ctmGroupBoxX3FAdjust.Controls.Add(this.ctmRadioX3F);
            this.ctmGroupBoxX3FAdjust.Location                  = new System.Drawing.Point(26, 174);
            this.ctmGroupBoxX3FAdjust.Name                      = "ctmGroupBoxX3FAdjust";
            this.ctmGroupBoxX3FAdjust.Size                      = new System.Drawing.Size(100, 67);
            this.ctmGroupBoxX3FAdjust.TabIndex                  = 7;
            this.ctmGroupBoxX3FAdjust.TabStop                   = false;
            // 
            // ctmRadioCustom
            // 
            this.ctmRadioCustom.BackColor                       = System.Drawing.Color.Transparent;
            this.ctmRadioCustom.BackgroundImage                 = ((System.Drawing.Image)(resources.GetObject("ctmRadioCustom.BackgroundImage")));
            this.ctmRadioCustom.BackgroundImageLayout           = System.Windows.Forms.ImageLayout.None;
            this.ctmRadioCustom.bBackGroundImage                = true;
            this.ctmRadioCustom.Checked                         = false;
            this.ctmRadioCustom.Font                            = new System.Drawing.Font("Verdana", 7F);
            this.ctmRadioCustom.ForeColor                       = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.ctmRadioCustom.Location                        = new System.Drawing.Point(0, 41);
            this.ctmRadioCustom.Name                            = "ctmRadioCustom";
            this.ctmRadioCustom.SelectImage                     = ((System.Drawing.Image)(resources.GetObject("ctmRadioCustom.SelectImage")));
            this.ctmRadioCustom.Shadow                          = true;
            this.ctmRadioCustom.Size                            = new System.Drawing.Size(100, 17);
            this.ctmRadioCustom.TabIndex                        = 2;
            this.ctmRadioCustom.Text                            = "E_STR_PRINTDLG_X3FADJ_CUSTOM";
            this.ctmRadioCustom.TextAlign                       = System.Windows.Forms.HorizontalAlignment.Left;
            this.ctmRadioCustom.usItemNo                        = ((ushort)(0));
            // 
            // ctmRadioAuto
            // 
            this.ctmRadioAuto.BackColor                         = System.Drawing.Color.Transparent;
            this.ctmRadioAuto.BackgroundImage                   = ((System.Drawing.Image)(resources.GetObject("ctmRadioAuto.BackgroundImage")));
            this.ctmRadioAuto.BackgroundImageLayout             = System.Windows.Forms.ImageLayout.None;
            this.ctmRadioAuto.bBackGroundImage                  = true;
            this.ctmRadioAuto.Checked                           = false;
            this.ctmRadioAuto.Font                              = new System.Drawing.Font("Verdana", 7F);
            this.ctmRadioAuto.ForeColor                         = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.ctmRadioAuto.Location                          = new System.Drawing.Point(0, 22);
            this.ctmRadioAuto.Name                              = "ctmRadioAuto";
            this.ctmRadioAuto.SelectImage                       = ((System.Drawing.Image)(resources.GetObject("ctmRadioAuto.SelectImage")));
            this.ctmRadioAuto.Shadow                            = true;
            this.ctmRadioAuto.Size                              = new System.Drawing.Size(100, 17);
            this.ctmRadioAuto.TabIndex                          = 1;
            this.ctmRadioAuto.Text                              = "E_STR_PRINTDLG_X3FADJ_AUTO";
            this.ctmRadioAuto.TextAlign                         = System.Windows.Forms.HorizontalAlignment.Left;
            this.ctmRadioAuto.usItemNo                          = ((ushort)(0));
            // 
            // ctmRadioX3F
            // 
            this.ctmRadioX3F.BackColor                          = System.Drawing.Color.Transparent;
            this.ctmRadioX3F.BackgroundImage                    = ((System.Drawing.Image)(resources.GetObject("ctmRadioX3F.BackgroundImage")));
            this.ctmRadioX3F.BackgroundImageLayout              = System.Windows.Forms.ImageLayout.None;
            this.ctmRadioX3F.bBackGroundImage                   = true;
            this.ctmRadioX3F.Checked                            = false;
            this.ctmRadioX3F.Font                               = new System.Drawing.Font("Verdana", 7F);
            this.ctmRadioX3F.ForeColor                          = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.ctmRadioX3F.Location                           = new System.Drawing.Point(0, 4);
            this.ctmRadioX3F.Name                               = "ctmRadioX3F";
            this.ctmRadioX3F.SelectImage                        = ((System.Drawing.Image)(resources.GetObject("ctmRadioX3F.SelectImage")));
            this.ctmRadioX3F.Shadow                             = true;
            this.ctmRadioX3F.Size                               = new System.Drawing.Size(100, 17);
            this.ctmRadioX3F.TabIndex                           = 0;
            this.ctmRadioX3F.Text                               = "E_STR_PRINTDLG_X3FADJ_X3F";
            this.ctmRadioX3F.TextAlign                          = System.Windows.Forms.HorizontalAlignment.Left;
            this.ctmRadioX3F.usItemNo                           = ((ushort)(0));
            // 
            // ctmComboCustomColor
            // 
            this.ctmComboCustomColor.AllLineDisp                = false;
            this.ctmComboCustomColor.BackColor                  = System.Drawing.Color.Transparent;
            this.ctmComboCustomColor.CbPaletteParam             = null;
            this.ctmComboCustomColor.CbPaletteParamBatch        = null;
            this.ctmComboCustomColor.DropDownLines              = 3;
            this.ctmComboCustomColor.eIconSize                  = LanveNor.Ui.Common.ECharIconSize.E_CHARICON_SIZE_NORMAL;
            this.ctmComboCustomColor.Enabled                    = false;
            this.ctmComboCustomColor.Font                       = new System.Drawing.Font("Verdana", 6.75F);
            this.ctmComboCustomColor.IconSizeFix                = true;
            this.ctmComboCustomColor.Location                   = new System.Drawing.Point(183, 215);
            this.ctmComboCustomColor.Name                       = "ctmComboCustomColor";
            this.ctmComboCustomColor.SelectedIndex              = -1;
            this.ctmComboCustomColor.SelectedItem               = null;
            this.ctmComboCustomColor.SelectedText               = "ctmShadowLabel1";
            this.ctmComboCustomColor.Size                       = new System.Drawing.Size(150, 21);
            this.ctmComboCustomColor.TabIndex                   = 36;

            // 
            // ctmComboCustomBw
            // 
            this.ctmComboCustomBw.AllLineDisp                   = false;
            this.ctmComboCustomBw.BackColor                     = System.Drawing.Color.Transparent;
            this.ctmComboCustomBw.CbPaletteParam                = null;
            this.ctmComboCustomBw.CbPaletteParamBatch           = null;
            this.ctmComboCustomBw.DropDownLines                 = 3;
            this.ctmComboCustomBw.eIconSize                     = LanveNor.Ui.Common.ECharIconSize.E_CHARICON_SIZE_NORMAL;
            this.ctmComboCustomBw.Enabled                       = false;
            this.ctmComboCustomBw.Font                          = new System.Drawing.Font("Verdana", 6.75F);
            this.ctmComboCustomBw.IconSizeFix                   = true;
            this.ctmComboCustomBw.Location                      = new System.Drawing.Point(183, 242);
            this.ctmComboCustomBw.Name                          = "ctmComboCustomBw";
            this.ctmComboCustomBw.SelectedIndex                 = -1;
            this.ctmComboCustomBw.SelectedItem                  = null;
            this.ctmComboCustomBw.SelectedText                  = "ctmShadowLabel1";
            this.ctmComboCustomBw.Size                          = new System.Drawing.Size(150, 21);
            this.ctmComboCustomBw.TabIndex                      = 37;
            // 
            // ctmComboPrintSize
            // 
            this.ctmComboPrintSize.AllLineDisp                  = true;
            this.ctmComboPrintSize.BackColor                    = System.Drawing.Color.Transparent;
            this.ctmComboPrintSize.CbPaletteParam               = null;
            this.ctmComboPrintSize.CbPaletteParamBatch          = null;
            this.ctmComboPrintSize.DropDownLines                = 1;
            this.ctmComboPrintSize.eIconSize                    = LanveNor.Ui.Common.ECharIconSize.E_CHARICON_SIZE_NORMAL;
            this.ctmComboPrintSize.Font                         = new System.Drawing.Font("Verdana", 6.75F);
            this.ctmComboPrintSize.IconSizeFix                  = true;
            this.ctmComboPrintSize.Location                     = new System.Drawing.Point(135, 323);
            this.ctmComboPrintSize.Name                         = "ctmComboPrintSize";
            this.ctmComboPrintSize.SelectedIndex                = -1;
            this.ctmComboPrintSize.SelectedItem                 = null;
            this.ctmComboPrintSize.SelectedText                 = "ctmShadowLabel1";
            this.ctmComboPrintSize.Size                         = new System.Drawing.Size(198, 21);
            this.ctmComboPrintSize.TabIndex                     = 38;
            
            // 
            // ctmComboImgCount
            // 
            this.ctmComboImgCount.AllLineDisp                   = false;
            this.ctmComboImgCount.BackColor                     = System.Drawing.Color.Transparent;
            this.ctmComboImgCount.CbPaletteParam                = null;
            this.ctmComboImgCount.CbPaletteParamBatch           = null;
            this.ctmComboImgCount.DropDownLines                 = 3;
            this.ctmComboImgCount.eIconSize                     = LanveNor.Ui.Common.ECharIconSize.E_CHARICON_SIZE_NORMAL;
            this.ctmComboImgCount.Font                          = new System.Drawing.Font("Verdana", 6.75F);
            this.ctmComboImgCount.IconSizeFix                   = true;
            this.ctmComboImgCount.Location                      = new System.Drawing.Point(223, 404);
            this.ctmComboImgCount.Name                          = "ctmComboImgCount";
            this.ctmComboImgCount.SelectedIndex                 = -1;
            this.ctmComboImgCount.SelectedItem                  = null;
            this.ctmComboImgCount.SelectedText                  = "ctmShadowLabel1";
            this.ctmComboImgCount.Size                          = new System.Drawing.Size(62, 21);
            this.ctmComboImgCount.TabIndex                      = 39;

            // 
            // ctmSppaSelectorH1
            // 
            this.ctmSppaSelectorH1.AutoSize = true;
            this.ctmSppaSelectorH1.bLastSetting = true;
            this.ctmSppaSelectorH1.eSelectedGroup = LanveNor.Common.E_SPPA_SELECT_GROUP.E_SPPA_LAST_STG;
            this.ctmSppaSelectorH1.Location = new System.Drawing.Point(116, 178);
            this.ctmSppaSelectorH1.Name = "ctmSppaSelectorH1";
            this.ctmSppaSelectorH1.Size = new System.Drawing.Size(191, 33);
            this.ctmSppaSelectorH1.TabIndex = 40;
            // 
            // ctmShadowFIPlural2
            // 
            this.ctmShadowFIPlural2.BackColor = System.Drawing.Color.Transparent;
            this.ctmShadowFIPlural2.fAlignment = 0F;
            this.ctmShadowFIPlural2.Location = new System.Drawing.Point(47, 114);
            this.ctmShadowFIPlural2.Name = "ctmShadowFIPlural2";
            this.ctmShadowFIPlural2.Shadow = true;
            this.ctmShadowFIPlural2.Size = new System.Drawing.Size(296, 14);
            this.ctmShadowFIPlural2.TabIndex = 41;
            this.ctmShadowFIPlural2.Text = "E_STR_PRINTDLG_IF_SOURCESIZE";
            this.ctmShadowFIPlural2.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.ctmShadowFIPlural2.TextColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.ctmShadowFIPlural2.TextFont = new System.Drawing.Font("Verdana", 7F);
            // 
            // PrintReviewDialog
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackgroundImage = global::LanveNor.Properties.Resources.PrintPreview_base;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.ClientSize = new System.Drawing.Size(734, 531);
            this.Controls.Add(this.ctmShadowFIPlural2);
            this.Controls.Add(this.ctmSppaSelectorH1);
            this.Controls.Add(this.ctmComboImgCount);
            this.Controls.Add(this.ctmComboPrintSize);
            this.Controls.Add(this.ctmComboCustomBw);
            this.Controls.Add(this.ctmComboCustomColor);
            this.Controls.Add(this.ctmGroupBoxX3FAdjust);
            this.Controls.Add(this.ctmShadowLabelIFTitle);
            this.Controls.Add(this.ctmShadowLabelSizeInchi);
            this.Controls.Add(this.ctmShadowLabelSizeMilli);
            this.Controls.Add(this.ctmShadowLabelPaper);
            this.Controls.Add(this.ctmShadowLabelPage);
            this.Controls.Add(this.ctmShadowLabelReviewTitle);
            this.Controls.Add(this.ctmShadowLabelPrintSetSize);
            this.Controls.Add(this.ctmShadowLabelPrintSetTitle);
            this.Controls.Add(this.ctmShadowLabelBW);
            this.Controls.Add(this.ctmShadowLabelColor);
            this.Controls.Add(this.ctmShadowLabelX3FAdjust);
            this.Controls.Add(this.ctmShadowFIPlural);
            this.Controls.Add(this.ctmShadowLabelSourceSize);
            this.Controls.Add(this.ctmGroupBoxOriginalImage);
            this.Controls.Add(this.ctmTextStepperPage);
            this.Controls.Add(this.ppcPrintReview);
            this.Controls.Add(this.ctmCheckInfoPrint);
            this.Controls.Add(this.ctmCheckHeadFooter);
            this.Controls.Add(this.ctmCheckImgCount);
            this.Controls.Add(this.ctmCheckAutoCrop);
            this.Controls.Add(this.ctmCheckAutoSpin);
            this.Controls.Add(this.ctmBottonCancel);
            this.Controls.Add(this.ctmButtonPrint);
            this.Controls.Add(this.ctmButtonPrintSetting);
            this.Controls.Add(this.ctmButtonHeaderFooterSetting);
            this.Controls.Add(this.ctmButtonInfoPrintSetting);
            this.Enabled = false;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "PrintReviewDialog";
            this.Text = "E_STR_PRINTDLG_TITLE";

            this.FormClosed                         += new System.Windows.Forms.FormClosedEventHandler(this.PrintReviewDialog_FormClosed);
            this.Load                               += new System.EventHandler(this.PrintReviewDialog_Load);
            this.ctmGroupBoxOriginalImage.ResumeLayout(false);
            this.ctmGroupBoxX3FAdjust.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        
        #endregion
    }
}
