using System.Windows.Forms;
using LanveNor.Ui.Control;
using System;
using System.Windows.Forms.VisualStyles;
using System.Drawing;
using LanveNor.Common;
using LanveNor.Ui.Common;

namespace LanveNor.Ui.Forms {
    public partial class PreferenceDialog : CtmDialog {
        /// <summary>
        /// Builds every control in code; Text values are string keys such as "E_STR_PREFERENCE_OK",
        /// not display text, and Cancel and OK keep TabStop false.
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LanveNor.Ui.Forms.PreferenceDialog));
            this.openFileDialogPreferenceMovieApplication = new OpenFileDialog();
            this.ctmCmnButtonPreferenceCancel = new CtmCmnButton();
            this.ctmCmnButtonPreferenceOK = new CtmCmnButton();
            this.ctmCheckBoxPreferenceDisplaySplash = new LanveNor.Ui.Control.CtmCheckBox();
            this.ctmCmnButtonPreferenceMovieApplication = new CtmCmnButton();
            this.textBoxPreferenceMovieApplication = new TextBox();
            this.ctmGroupBoxMovieApplication = new LanveNor.Ui.Control.CtmGroupBox();
            this.ctmRadioButtonPreferenceChooseApplication = new LanveNor.Ui.Control.CtmRadioButton();
            this.ctmRadioButtonPreferenceSystemDefault = new LanveNor.Ui.Control.CtmRadioButton();
            this.ctmShadowLabelPreferenceDisplaySettings = new LanveNor.Ui.Control.CtmShadowLabel();
            this.ctmGroupBoxDefaultSaving = new LanveNor.Ui.Control.CtmGroupBox();
            this.ctmRadioButtonPreferenceDefaultSavingLast = new LanveNor.Ui.Control.CtmRadioButton();
            this.ctmRadioButtonPreferenceDefaultSavingSame = new LanveNor.Ui.Control.CtmRadioButton();
            this.ctmGroupBoxWorkingColorSpace = new LanveNor.Ui.Control.CtmGroupBox();
            this.ctmRadioButtonPreferenceWorkingColorSpaceProPhoto = new LanveNor.Ui.Control.CtmRadioButton();
            this.ctmRadioButtonPreferenceWorkingColorSpaceAdobe = new LanveNor.Ui.Control.CtmRadioButton();
            this.ctmRadioButtonPreferenceWorkingColorSpaceApple = new LanveNor.Ui.Control.CtmRadioButton();
            this.ctmRadioButtonPreferenceWorkingColorSpaceSRGB = new LanveNor.Ui.Control.CtmRadioButton();
            this.ctmRadioButtonPreferenceWorkingColorSpaceEXIF = new LanveNor.Ui.Control.CtmRadioButton();
            this.ctmGroupBoxApplicableAdjustment = new LanveNor.Ui.Control.CtmGroupBox();
            this.ctmRadioButtonPreferenceApplicableAdjustmentPrevious = new LanveNor.Ui.Control.CtmRadioButton();
            this.ctmRadioButtonPreferenceApplicableAdjustmentAuto = new LanveNor.Ui.Control.CtmRadioButton();
            this.ctmRadioButtonPreferenceApplicableAdjustmentDefault = new LanveNor.Ui.Control.CtmRadioButton();
            this.ctmGroupBoxApplicableAdjustmentX3I = new LanveNor.Ui.Control.CtmGroupBox();
            this.ctmRadioButtonPreferenceApplicableAdjustmentAutoX3I = new LanveNor.Ui.Control.CtmRadioButton();
            this.ctmRadioButtonPreferenceApplicableAdjustmentX3I = new LanveNor.Ui.Control.CtmRadioButton();
            this.ctmGroupBoxDisplaySizeCharacterIcon = new LanveNor.Ui.Control.CtmGroupBox();
            this.ctmRadioButtonPreferenceDisplaySizeCharacterIconLarge = new LanveNor.Ui.Control.CtmRadioButton();
            this.ctmRadioButtonPreferenceDisplaySizeCharacterIconMedium = new LanveNor.Ui.Control.CtmRadioButton();
            this.ctmRadioButtonPreferenceDisplaySizeCharacterIconNormal = new LanveNor.Ui.Control.CtmRadioButton();
            this.ctmShadowLabelPreferenceMovieApplication = new LanveNor.Ui.Control.CtmShadowLabel();
            this.ctmShadowLabelPreferenceX3IEdit = new LanveNor.Ui.Control.CtmShadowLabel();
            this.ctmGroupBoxResetMode = new LanveNor.Ui.Control.CtmGroupBox();
            this.ctmRadioButtonPreferenceResetMode0Reset = new LanveNor.Ui.Control.CtmRadioButton();
            this.ctmRadioButtonPreferenceResetModeSetting = new LanveNor.Ui.Control.CtmRadioButton();
            this.ctmShadowLabelDefaultSaving = new LanveNor.Ui.Control.CtmShadowLabel();
            this.ctmShadowLabelPreferenceApplicableAdjustment = new LanveNor.Ui.Control.CtmShadowLabel();
            this.ctmShadowLabelPreferenceApplicableAdjustmentX3I = new LanveNor.Ui.Control.CtmShadowLabel();
            this.ctmShadowLabelPreferenceDisplaySizeCharacterIcon = new LanveNor.Ui.Control.CtmShadowLabel();
            this.ctmShadowLabelPreferenceResetMode = new LanveNor.Ui.Control.CtmShadowLabel();
            this.ctmShadowLabelPreferenceWorkingColorSpace = new LanveNor.Ui.Control.CtmShadowLabel();
            this.ctmCheckBoxPreferenceDisplayAllWarning = new LanveNor.Ui.Control.CtmCheckBox();
            this.ctmCheckBoxPreferenceDisplayModeFullRes = new LanveNor.Ui.Control.CtmCheckBox();
            this.ctmCheckBoxMerrillFullRes = new LanveNor.Ui.Control.CtmCheckBox();
            this.ctmCheckBoxPreferenceDisplayModePre = new LanveNor.Ui.Control.CtmCheckBox();
            this.ctmShadowLabelPreferenceReviewWindowBackground = new LanveNor.Ui.Control.CtmShadowLabel();
            this.panelAdjustmentDialogPanel = new Panel();
            this.ctmCheckBoxPreferenceSCPLinkage = new LanveNor.Ui.Control.CtmCheckBox();
            this.ctmShadowLabelPreferenceSCPLinkeage = new LanveNor.Ui.Control.CtmShadowLabel();
            this.pictureBoxPreferenceReviewWindowBackground = new PictureBox();
            this.ctmMultiSliderPreferenceReviewWindowBackground = new LanveNor.Ui.Control.CtmMultiSlider();
            this.ctmShadowLabelPreferenceReviewWindowBackgroundBlack = new LanveNor.Ui.Control.CtmShadowLabel();
            this.ctmShadowLabelPreferenceReviewWindowBackgroundWhite = new LanveNor.Ui.Control.CtmShadowLabel();
            this.ctmCheckBoxRichMemory = new LanveNor.Ui.Control.CtmCheckBox();
            this.ctmCheckBoxX3IEdit = new LanveNor.Ui.Control.CtmCheckBox();
            this.ctmCheckBoxBinning = new LanveNor.Ui.Control.CtmCheckBox();
            this.ctmShadowLabel1 = new LanveNor.Ui.Control.CtmShadowLabel();
            this.ctmShadowLabelBinning = new LanveNor.Ui.Control.CtmShadowLabel();
            this.ctmShadowLabelCopyrightSave = new LanveNor.Ui.Control.CtmShadowLabel();
            this.ctmCheckBoxCopyrightSave = new LanveNor.Ui.Control.CtmCheckBox();
            this.ctmCheckBoxUseGPU = new LanveNor.Ui.Control.CtmCheckBox();
            this.ctmComboBoxViewColor = new CtmComboBox2();
            this.ctmShadowLabelGPUName = new LanveNor.Ui.Control.CtmShadowLabel();
            this.ctmShadowLabelGPUVer = new LanveNor.Ui.Control.CtmShadowLabel();
            this.ctmShadowLabelGPUVram = new LanveNor.Ui.Control.CtmShadowLabel();
            this.ctmCheckBoxLensUpdate = new LanveNor.Ui.Control.CtmCheckBox();
            this.ctmShadowLabelLensUpdate = new LanveNor.Ui.Control.CtmShadowLabel();
            this.ctmComboBoxPreliminary_HDD = new LanveNor.Ui.Control.CtmMultiSlider();
            this.ctmComboBoxPreliminary_PRI = new CtmComboBox2();
            this.ctmShadowLabelPreliminary_HDD = new CtmShadowLabel();
            this.ctmShadowLabelPreliminary_PRI = new CtmShadowLabel();
            this.ctmShadowLabelMerrill = new CtmShadowLabel();
            this.ctmShadowLabel_HDD_MAX = new CtmShadowLabel();
            this.ctmShadowLabel_HDD_NOW = new CtmShadowLabel();
            this.ctmCheckBoxPreliminary_SELECT = new CtmCheckBox();
            this.ctmGroupBoxMovieApplication.SuspendLayout();
            this.ctmGroupBoxDefaultSaving.SuspendLayout();
            this.ctmGroupBoxWorkingColorSpace.SuspendLayout();
            this.ctmGroupBoxApplicableAdjustment.SuspendLayout();
            this.ctmGroupBoxApplicableAdjustmentX3I.SuspendLayout();
            this.ctmGroupBoxDisplaySizeCharacterIcon.SuspendLayout();
            this.ctmGroupBoxResetMode.SuspendLayout();
            this.panelAdjustmentDialogPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxPreferenceReviewWindowBackground)).BeginInit();
            this.SuspendLayout();
            // 
            // ctmCmnButtonPreferenceCancel
            // 
            this.ctmCmnButtonPreferenceCancel.BackColor = System.Drawing.Color.Transparent;
            this.ctmCmnButtonPreferenceCancel.bFocusedMouseOperation = false;
            this.ctmCmnButtonPreferenceCancel.bSeton = false;
            this.ctmCmnButtonPreferenceCancel.clickImage = ((System.Drawing.Image)(resources.GetObject("ctmCmnButtonPreferenceCancel.clickImage")));
            this.ctmCmnButtonPreferenceCancel.ePicerMode = LanveNor.Common.E_SELF_ADJ.E_SELF_ADJ_NONE;
            this.ctmCmnButtonPreferenceCancel.FlatAppearance.BorderSize = 0;
            this.ctmCmnButtonPreferenceCancel.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.ctmCmnButtonPreferenceCancel.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.ctmCmnButtonPreferenceCancel.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.ctmCmnButtonPreferenceCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.ctmCmnButtonPreferenceCancel.ForeColor = System.Drawing.Color.White;
            this.ctmCmnButtonPreferenceCancel.Location = new System.Drawing.Point(517, 568);
            this.ctmCmnButtonPreferenceCancel.Name = "ctmCmnButtonPreferenceCancel";
            this.ctmCmnButtonPreferenceCancel.nonactive = ((System.Drawing.Image)(resources.GetObject("ctmCmnButtonPreferenceCancel.nonactive")));
            this.ctmCmnButtonPreferenceCancel.onrolloverImage = ((System.Drawing.Image)(resources.GetObject("ctmCmnButtonPreferenceCancel.onrolloverImage")));
            this.ctmCmnButtonPreferenceCancel.onStayImage = ((System.Drawing.Image)(resources.GetObject("ctmCmnButtonPreferenceCancel.onStayImage")));
            this.ctmCmnButtonPreferenceCancel.rolloverImage = ((System.Drawing.Image)(resources.GetObject("ctmCmnButtonPreferenceCancel.rolloverImage")));
            this.ctmCmnButtonPreferenceCancel.Size = new System.Drawing.Size(109, 22);
            this.ctmCmnButtonPreferenceCancel.stayImage = ((System.Drawing.Image)(resources.GetObject("ctmCmnButtonPreferenceCancel.stayImage")));
            this.ctmCmnButtonPreferenceCancel.Tab = false;
            this.ctmCmnButtonPreferenceCancel.TabIndex = 30;
            this.ctmCmnButtonPreferenceCancel.TabStop = false;
            this.ctmCmnButtonPreferenceCancel.Text = "E_STR_PREFERENCE_CANCEL";
            this.ctmCmnButtonPreferenceCancel.ticked = false;
            this.ctmCmnButtonPreferenceCancel.ToneDown = false;
            this.ctmCmnButtonPreferenceCancel.Universal = true;
            this.ctmCmnButtonPreferenceCancel.UseVisualStyleBackColor = false;
            this.ctmCmnButtonPreferenceCancel.Click += new System.EventHandler(this.ctmCmnButtonCancel_Click);
            // 
            // ctmCmnButtonPreferenceOK
            // 
            this.ctmCmnButtonPreferenceOK.BackColor = System.Drawing.Color.Transparent;
            this.ctmCmnButtonPreferenceOK.bFocusedMouseOperation = false;
            this.ctmCmnButtonPreferenceOK.bSeton = false;
            this.ctmCmnButtonPreferenceOK.clickImage = ((System.Drawing.Image)(resources.GetObject("ctmCmnButtonPreferenceOK.clickImage")));
            this.ctmCmnButtonPreferenceOK.ePicerMode = LanveNor.Common.E_SELF_ADJ.E_SELF_ADJ_NONE;
            this.ctmCmnButtonPreferenceOK.FlatAppearance.BorderSize = 0;
            this.ctmCmnButtonPreferenceOK.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.ctmCmnButtonPreferenceOK.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.ctmCmnButtonPreferenceOK.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.ctmCmnButtonPreferenceOK.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.ctmCmnButtonPreferenceOK.ForeColor = System.Drawing.Color.White;
            this.ctmCmnButtonPreferenceOK.Location = new System.Drawing.Point(383, 568);
            this.ctmCmnButtonPreferenceOK.Name = "ctmCmnButtonPreferenceOK";
            this.ctmCmnButtonPreferenceOK.nonactive = ((System.Drawing.Image)(resources.GetObject("ctmCmnButtonPreferenceOK.nonactive")));
            this.ctmCmnButtonPreferenceOK.onrolloverImage = ((System.Drawing.Image)(resources.GetObject("ctmCmnButtonPreferenceOK.onrolloverImage")));
            this.ctmCmnButtonPreferenceOK.onStayImage = ((System.Drawing.Image)(resources.GetObject("ctmCmnButtonPreferenceOK.onStayImage")));
            this.ctmCmnButtonPreferenceOK.rolloverImage = ((System.Drawing.Image)(resources.GetObject("ctmCmnButtonPreferenceOK.rolloverImage")));
            this.ctmCmnButtonPreferenceOK.Size = new System.Drawing.Size(109, 22);
            this.ctmCmnButtonPreferenceOK.stayImage = ((System.Drawing.Image)(resources.GetObject("ctmCmnButtonPreferenceOK.stayImage")));
            this.ctmCmnButtonPreferenceOK.Tab = false;
            this.ctmCmnButtonPreferenceOK.TabIndex = 29;
            this.ctmCmnButtonPreferenceOK.TabStop = false;
            this.ctmCmnButtonPreferenceOK.Text = "E_STR_PREFERENCE_OK";
            this.ctmCmnButtonPreferenceOK.ticked = false;
            this.ctmCmnButtonPreferenceOK.ToneDown = false;
            this.ctmCmnButtonPreferenceOK.Universal = true;
            this.ctmCmnButtonPreferenceOK.UseVisualStyleBackColor = false;
            this.ctmCmnButtonPreferenceOK.Click += new System.EventHandler(this.ctmCmnButtonOK_Click);
            // 
            // ctmCheckBoxPreferenceDisplaySplash
            // 
            this.ctmCheckBoxPreferenceDisplaySplash.BackColor = System.Drawing.Color.Transparent;
            this.ctmCheckBoxPreferenceDisplaySplash.Checked = false;
            this.ctmCheckBoxPreferenceDisplaySplash.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.ctmCheckBoxPreferenceDisplaySplash.Image = ((System.Drawing.Image)(resources.GetObject("ctmCheckBoxPreferenceDisplaySplash.Image")));
            this.ctmCheckBoxPreferenceDisplaySplash.Location = new System.Drawing.Point(17, 37);
            this.ctmCheckBoxPreferenceDisplaySplash.Name = "ctmCheckBoxPreferenceDisplaySplash";
            this.ctmCheckBoxPreferenceDisplaySplash.Size = new System.Drawing.Size(320, 14);
            this.ctmCheckBoxPreferenceDisplaySplash.TabIndex = 1;
            this.ctmCheckBoxPreferenceDisplaySplash.TabStop = false;
            this.ctmCheckBoxPreferenceDisplaySplash.Text = "E_STR_PREFERENCE_DISPLAYSETTING_SPLASH";
            // 
            // ctmCmnButtonPreferenceMovieApplication
            // 
            this.ctmCmnButtonPreferenceMovieApplication.BackColor = System.Drawing.Color.Transparent;
            this.ctmCmnButtonPreferenceMovieApplication.bFocusedMouseOperation = false;
            this.ctmCmnButtonPreferenceMovieApplication.bSeton = false;
            this.ctmCmnButtonPreferenceMovieApplication.clickImage = ((System.Drawing.Image)(resources.GetObject("ctmCmnButtonPreferenceMovieApplication.clickImage")));
            this.ctmCmnButtonPreferenceMovieApplication.ePicerMode = LanveNor.Common.E_SELF_ADJ.E_SELF_ADJ_NONE;
            this.ctmCmnButtonPreferenceMovieApplication.FlatAppearance.BorderSize = 0;
            this.ctmCmnButtonPreferenceMovieApplication.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.ctmCmnButtonPreferenceMovieApplication.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.ctmCmnButtonPreferenceMovieApplication.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.ctmCmnButtonPreferenceMovieApplication.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.ctmCmnButtonPreferenceMovieApplication.ForeColor = System.Drawing.Color.White;
            this.ctmCmnButtonPreferenceMovieApplication.Location = new System.Drawing.Point(690, 510);
            this.ctmCmnButtonPreferenceMovieApplication.Name = "ctmCmnButtonPreferenceMovieApplication";
            this.ctmCmnButtonPreferenceMovieApplication.nonactive = ((System.Drawing.Image)(resources.GetObject("ctmCmnButtonPreferenceMovieApplication.nonactive")));
            this.ctmCmnButtonPreferenceMovieApplication.onrolloverImage = ((System.Drawing.Image)(resources.GetObject("ctmCmnButtonPreferenceMovieApplication.onrolloverImage")));
            this.ctmCmnButtonPreferenceMovieApplication.onStayImage = ((System.Drawing.Image)(resources.GetObject("ctmCmnButtonPreferenceMovieApplication.onStayImage")));
            this.ctmCmnButtonPreferenceMovieApplication.rolloverImage = ((System.Drawing.Image)(resources.GetObject("ctmCmnButtonPreferenceMovieApplication.rolloverImage")));
            this.ctmCmnButtonPreferenceMovieApplication.Size = new System.Drawing.Size(109, 23);
            this.ctmCmnButtonPreferenceMovieApplication.stayImage = ((System.Drawing.Image)(resources.GetObject("ctmCmnButtonPreferenceMovieApplication.stayImage")));
            this.ctmCmnButtonPreferenceMovieApplication.Tab = false;
            this.ctmCmnButtonPreferenceMovieApplication.TabIndex = 6;
            this.ctmCmnButtonPreferenceMovieApplication.TabStop = false;
            this.ctmCmnButtonPreferenceMovieApplication.Text = "E_STR_PREFERENCE_ANIMATIONAPP_BTN_SEL";
            this.ctmCmnButtonPreferenceMovieApplication.ticked = false;
            this.ctmCmnButtonPreferenceMovieApplication.ToneDown = false;
            this.ctmCmnButtonPreferenceMovieApplication.Universal = true;
            this.ctmCmnButtonPreferenceMovieApplication.UseVisualStyleBackColor = false;
            this.ctmCmnButtonPreferenceMovieApplication.Click += new System.EventHandler(this.ctmCmnButtonMovieApplication_Click);
            // 
            // textBoxPreferenceMovieApplication
            // 
            this.textBoxPreferenceMovieApplication.BackColor = System.Drawing.Color.LightGray;
            this.textBoxPreferenceMovieApplication.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.textBoxPreferenceMovieApplication.Location = new System.Drawing.Point(807, 510);
            this.textBoxPreferenceMovieApplication.Name = "textBoxPreferenceMovieApplication";
            this.textBoxPreferenceMovieApplication.Size = new System.Drawing.Size(185, 19);
            this.textBoxPreferenceMovieApplication.TabIndex = 7;
            this.textBoxPreferenceMovieApplication.TabStop = false;
            // 
            // ctmGroupBoxMovieApplication
            // 
            this.ctmGroupBoxMovieApplication.BackColor = System.Drawing.Color.Transparent;
            this.ctmGroupBoxMovieApplication.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.ctmGroupBoxMovieApplication.Controls.Add(this.ctmRadioButtonPreferenceChooseApplication);
            this.ctmGroupBoxMovieApplication.Controls.Add(this.ctmRadioButtonPreferenceSystemDefault);
            this.ctmGroupBoxMovieApplication.Location = new System.Drawing.Point(681, 460);
            this.ctmGroupBoxMovieApplication.Name = "ctmGroupBoxMovieApplication";
            this.ctmGroupBoxMovieApplication.Size = new System.Drawing.Size(330, 42);
            this.ctmGroupBoxMovieApplication.TabIndex = 35;
            this.ctmGroupBoxMovieApplication.TabStop = false;
            // 
            // ctmRadioButtonPreferenceChooseApplication
            // 
            this.ctmRadioButtonPreferenceChooseApplication.BackColor = System.Drawing.Color.Transparent;
            this.ctmRadioButtonPreferenceChooseApplication.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ctmRadioButtonPreferenceChooseApplication.BackgroundImage")));
            this.ctmRadioButtonPreferenceChooseApplication.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.ctmRadioButtonPreferenceChooseApplication.bBackGroundImage = true;
            this.ctmRadioButtonPreferenceChooseApplication.Checked = false;
            this.ctmRadioButtonPreferenceChooseApplication.Font = new System.Drawing.Font("Verdana", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ctmRadioButtonPreferenceChooseApplication.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.ctmRadioButtonPreferenceChooseApplication.Location = new System.Drawing.Point(0, 25);
            this.ctmRadioButtonPreferenceChooseApplication.Name = "ctmRadioButtonPreferenceChooseApplication";
            this.ctmRadioButtonPreferenceChooseApplication.SelectImage = ((System.Drawing.Image)(resources.GetObject("ctmRadioButtonPreferenceChooseApplication.SelectImage")));
            this.ctmRadioButtonPreferenceChooseApplication.Shadow = true;
            this.ctmRadioButtonPreferenceChooseApplication.Size = new System.Drawing.Size(320, 17);
            this.ctmRadioButtonPreferenceChooseApplication.TabIndex = 5;
            this.ctmRadioButtonPreferenceChooseApplication.TabStop = false;
            this.ctmRadioButtonPreferenceChooseApplication.Text = "E_STR_PREFERENCE_ANIMATIONAPP_SELECT";
            this.ctmRadioButtonPreferenceChooseApplication.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.ctmRadioButtonPreferenceChooseApplication.usItemNo = ((ushort)(0));
            // 
            // ctmRadioButtonPreferenceSystemDefault
            // 
            this.ctmRadioButtonPreferenceSystemDefault.BackColor = System.Drawing.Color.Transparent;
            this.ctmRadioButtonPreferenceSystemDefault.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ctmRadioButtonPreferenceSystemDefault.BackgroundImage")));
            this.ctmRadioButtonPreferenceSystemDefault.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.ctmRadioButtonPreferenceSystemDefault.bBackGroundImage = true;
            this.ctmRadioButtonPreferenceSystemDefault.Checked = false;
            this.ctmRadioButtonPreferenceSystemDefault.Font = new System.Drawing.Font("Verdana", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ctmRadioButtonPreferenceSystemDefault.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.ctmRadioButtonPreferenceSystemDefault.Location = new System.Drawing.Point(0, 5);
            this.ctmRadioButtonPreferenceSystemDefault.Name = "ctmRadioButtonPreferenceSystemDefault";
            this.ctmRadioButtonPreferenceSystemDefault.SelectImage = ((System.Drawing.Image)(resources.GetObject("ctmRadioButtonPreferenceSystemDefault.SelectImage")));
            this.ctmRadioButtonPreferenceSystemDefault.Shadow = true;
            this.ctmRadioButtonPreferenceSystemDefault.Size = new System.Drawing.Size(320, 17);
            this.ctmRadioButtonPreferenceSystemDefault.TabIndex = 4;
            this.ctmRadioButtonPreferenceSystemDefault.TabStop = false;
            this.ctmRadioButtonPreferenceSystemDefault.Tag = "";
            this.ctmRadioButtonPreferenceSystemDefault.Text = "E_STR_PREFERENCE_ANIMATIONAPP_DEFAULT";
            this.ctmRadioButtonPreferenceSystemDefault.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.ctmRadioButtonPreferenceSystemDefault.usItemNo = ((ushort)(0));
            // 
            // ctmShadowLabelPreferenceDisplaySettings
            // 
            this.ctmShadowLabelPreferenceDisplaySettings.BackColor = System.Drawing.Color.Transparent;
            this.ctmShadowLabelPreferenceDisplaySettings.fAlignment = 0F;
            this.ctmShadowLabelPreferenceDisplaySettings.Font = new System.Drawing.Font("Verdana", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ctmShadowLabelPreferenceDisplaySettings.Location = new System.Drawing.Point(7, 6);
            this.ctmShadowLabelPreferenceDisplaySettings.Name = "ctmShadowLabelPreferenceDisplaySettings";
            this.ctmShadowLabelPreferenceDisplaySettings.Shadow = true;
            this.ctmShadowLabelPreferenceDisplaySettings.Size = new System.Drawing.Size(320, 14);
            this.ctmShadowLabelPreferenceDisplaySettings.TabIndex = 0;
            this.ctmShadowLabelPreferenceDisplaySettings.TabStop = false;
            this.ctmShadowLabelPreferenceDisplaySettings.Text = "E_STR_PREFERENCE_DISPLAYSETTING";
            this.ctmShadowLabelPreferenceDisplaySettings.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.ctmShadowLabelPreferenceDisplaySettings.TextColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.ctmShadowLabelPreferenceDisplaySettings.TextFont = new System.Drawing.Font("Verdana", 7F);
            // 
            // ctmGroupBoxDefaultSaving
            // 
            this.ctmGroupBoxDefaultSaving.BackColor = System.Drawing.Color.Transparent;
            this.ctmGroupBoxDefaultSaving.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.ctmGroupBoxDefaultSaving.Controls.Add(this.ctmRadioButtonPreferenceDefaultSavingLast);
            this.ctmGroupBoxDefaultSaving.Controls.Add(this.ctmRadioButtonPreferenceDefaultSavingSame);
            this.ctmGroupBoxDefaultSaving.Location = new System.Drawing.Point(349, 183);
            this.ctmGroupBoxDefaultSaving.Name = "ctmGroupBoxDefaultSaving";
            this.ctmGroupBoxDefaultSaving.Size = new System.Drawing.Size(330, 42);
            this.ctmGroupBoxDefaultSaving.TabIndex = 37;
            this.ctmGroupBoxDefaultSaving.TabStop = false;
            // 
            // ctmRadioButtonPreferenceDefaultSavingLast
            // 
            this.ctmRadioButtonPreferenceDefaultSavingLast.BackColor = System.Drawing.Color.Transparent;
            this.ctmRadioButtonPreferenceDefaultSavingLast.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ctmRadioButtonPreferenceDefaultSavingLast.BackgroundImage")));
            this.ctmRadioButtonPreferenceDefaultSavingLast.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.ctmRadioButtonPreferenceDefaultSavingLast.bBackGroundImage = true;
            this.ctmRadioButtonPreferenceDefaultSavingLast.Checked = false;
            this.ctmRadioButtonPreferenceDefaultSavingLast.Font = new System.Drawing.Font("Verdana", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ctmRadioButtonPreferenceDefaultSavingLast.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.ctmRadioButtonPreferenceDefaultSavingLast.Location = new System.Drawing.Point(0, 22);
            this.ctmRadioButtonPreferenceDefaultSavingLast.Name = "ctmRadioButtonPreferenceDefaultSavingLast";
            this.ctmRadioButtonPreferenceDefaultSavingLast.SelectImage = ((System.Drawing.Image)(resources.GetObject("ctmRadioButtonPreferenceDefaultSavingLast.SelectImage")));
            this.ctmRadioButtonPreferenceDefaultSavingLast.Shadow = true;
            this.ctmRadioButtonPreferenceDefaultSavingLast.Size = new System.Drawing.Size(320, 17);
            this.ctmRadioButtonPreferenceDefaultSavingLast.TabIndex = 14;
            this.ctmRadioButtonPreferenceDefaultSavingLast.TabStop = false;
            this.ctmRadioButtonPreferenceDefaultSavingLast.Text = "E_STR_PREFERENCE_DEFAULTSAVEPLACE_LAST";
            this.ctmRadioButtonPreferenceDefaultSavingLast.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.ctmRadioButtonPreferenceDefaultSavingLast.usItemNo = ((ushort)(0));
            // 
            // ctmRadioButtonPreferenceDefaultSavingSame
            // 
            this.ctmRadioButtonPreferenceDefaultSavingSame.BackColor = System.Drawing.Color.Transparent;
            this.ctmRadioButtonPreferenceDefaultSavingSame.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ctmRadioButtonPreferenceDefaultSavingSame.BackgroundImage")));
            this.ctmRadioButtonPreferenceDefaultSavingSame.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.ctmRadioButtonPreferenceDefaultSavingSame.bBackGroundImage = true;
            this.ctmRadioButtonPreferenceDefaultSavingSame.Checked = false;
            this.ctmRadioButtonPreferenceDefaultSavingSame.Font = new System.Drawing.Font("Verdana", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ctmRadioButtonPreferenceDefaultSavingSame.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.ctmRadioButtonPreferenceDefaultSavingSame.Location = new System.Drawing.Point(0, 2);
            this.ctmRadioButtonPreferenceDefaultSavingSame.Name = "ctmRadioButtonPreferenceDefaultSavingSame";
            this.ctmRadioButtonPreferenceDefaultSavingSame.SelectImage = ((System.Drawing.Image)(resources.GetObject("ctmRadioButtonPreferenceDefaultSavingSame.SelectImage")));
            this.ctmRadioButtonPreferenceDefaultSavingSame.Shadow = true;
            this.ctmRadioButtonPreferenceDefaultSavingSame.Size = new System.Drawing.Size(320, 17);
            this.ctmRadioButtonPreferenceDefaultSavingSame.TabIndex = 13;
            this.ctmRadioButtonPreferenceDefaultSavingSame.TabStop = false;
            this.ctmRadioButtonPreferenceDefaultSavingSame.Tag = "";
            this.ctmRadioButtonPreferenceDefaultSavingSame.Text = "E_STR_PREFERENCE_DEFAULTSAVEPLACE_EQUAL";
            this.ctmRadioButtonPreferenceDefaultSavingSame.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.ctmRadioButtonPreferenceDefaultSavingSame.usItemNo = ((ushort)(0));
            // 
            // ctmGroupBoxWorkingColorSpace
            // 
            this.ctmGroupBoxWorkingColorSpace.BackColor = System.Drawing.Color.Transparent;
            this.ctmGroupBoxWorkingColorSpace.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.ctmGroupBoxWorkingColorSpace.Controls.Add(this.ctmRadioButtonPreferenceWorkingColorSpaceProPhoto);
            this.ctmGroupBoxWorkingColorSpace.Controls.Add(this.ctmRadioButtonPreferenceWorkingColorSpaceAdobe);
            this.ctmGroupBoxWorkingColorSpace.Controls.Add(this.ctmRadioButtonPreferenceWorkingColorSpaceApple);
            this.ctmGroupBoxWorkingColorSpace.Controls.Add(this.ctmRadioButtonPreferenceWorkingColorSpaceSRGB);
            this.ctmGroupBoxWorkingColorSpace.Controls.Add(this.ctmRadioButtonPreferenceWorkingColorSpaceEXIF);
            this.ctmGroupBoxWorkingColorSpace.Location = new System.Drawing.Point(349, 36);
            this.ctmGroupBoxWorkingColorSpace.Name = "ctmGroupBoxWorkingColorSpace";
            this.ctmGroupBoxWorkingColorSpace.Size = new System.Drawing.Size(330, 103);
            this.ctmGroupBoxWorkingColorSpace.TabIndex = 38;
            this.ctmGroupBoxWorkingColorSpace.TabStop = false;
            // 
            // ctmRadioButtonPreferenceWorkingColorSpaceProPhoto
            //
            this.ctmRadioButtonPreferenceWorkingColorSpaceProPhoto.BackColor = System.Drawing.Color.Transparent;
            this.ctmRadioButtonPreferenceWorkingColorSpaceProPhoto.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ctmRadioButtonPreferenceWorkingColorSpaceProPhoto.BackgroundImage")));
            this.ctmRadioButtonPreferenceWorkingColorSpaceProPhoto.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.ctmRadioButtonPreferenceWorkingColorSpaceProPhoto.bBackGroundImage = true;
            this.ctmRadioButtonPreferenceWorkingColorSpaceProPhoto.Checked = false;
            this.ctmRadioButtonPreferenceWorkingColorSpaceProPhoto.Font = new System.Drawing.Font("Verdana", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ctmRadioButtonPreferenceWorkingColorSpaceProPhoto.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.ctmRadioButtonPreferenceWorkingColorSpaceProPhoto.Location = new System.Drawing.Point(0, 80);
            this.ctmRadioButtonPreferenceWorkingColorSpaceProPhoto.Name = "ctmRadioButtonPreferenceWorkingColorSpaceProPhoto";
            this.ctmRadioButtonPreferenceWorkingColorSpaceProPhoto.SelectImage = ((System.Drawing.Image)(resources.GetObject("ctmRadioButtonPreferenceWorkingColorSpaceProPhoto.SelectImage")));
            this.ctmRadioButtonPreferenceWorkingColorSpaceProPhoto.Shadow = true;
            this.ctmRadioButtonPreferenceWorkingColorSpaceProPhoto.Size = new System.Drawing.Size(320, 17);
            this.ctmRadioButtonPreferenceWorkingColorSpaceProPhoto.TabIndex = 12;
            this.ctmRadioButtonPreferenceWorkingColorSpaceProPhoto.TabStop = false;
            this.ctmRadioButtonPreferenceWorkingColorSpaceProPhoto.Text = "E_STR_PREFERENCE_X3FCS_PROPHOTO";
            this.ctmRadioButtonPreferenceWorkingColorSpaceProPhoto.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.ctmRadioButtonPreferenceWorkingColorSpaceProPhoto.usItemNo = ((ushort)(0));
            // 
            // ctmRadioButtonPreferenceWorkingColorSpaceAdobe
            // 
            this.ctmRadioButtonPreferenceWorkingColorSpaceAdobe.BackColor = System.Drawing.Color.Transparent;
            this.ctmRadioButtonPreferenceWorkingColorSpaceAdobe.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ctmRadioButtonPreferenceWorkingColorSpaceAdobe.BackgroundImage")));
            this.ctmRadioButtonPreferenceWorkingColorSpaceAdobe.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.ctmRadioButtonPreferenceWorkingColorSpaceAdobe.bBackGroundImage = true;
            this.ctmRadioButtonPreferenceWorkingColorSpaceAdobe.Checked = false;
            this.ctmRadioButtonPreferenceWorkingColorSpaceAdobe.Font = new System.Drawing.Font("Verdana", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ctmRadioButtonPreferenceWorkingColorSpaceAdobe.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.ctmRadioButtonPreferenceWorkingColorSpaceAdobe.Location = new System.Drawing.Point(0, 60);
            this.ctmRadioButtonPreferenceWorkingColorSpaceAdobe.Name = "ctmRadioButtonPreferenceWorkingColorSpaceAdobe";
            this.ctmRadioButtonPreferenceWorkingColorSpaceAdobe.SelectImage = ((System.Drawing.Image)(resources.GetObject("ctmRadioButtonPreferenceWorkingColorSpaceAdobe.SelectImage")));
            this.ctmRadioButtonPreferenceWorkingColorSpaceAdobe.Shadow = true;
            this.ctmRadioButtonPreferenceWorkingColorSpaceAdobe.Size = new System.Drawing.Size(320, 17);
            this.ctmRadioButtonPreferenceWorkingColorSpaceAdobe.TabIndex = 11;
            this.ctmRadioButtonPreferenceWorkingColorSpaceAdobe.TabStop = false;
            this.ctmRadioButtonPreferenceWorkingColorSpaceAdobe.Text = "E_STR_PREFERENCE_X3FCS_ADOBE";
            this.ctmRadioButtonPreferenceWorkingColorSpaceAdobe.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.ctmRadioButtonPreferenceWorkingColorSpaceAdobe.usItemNo = ((ushort)(0));
            // 
            // ctmRadioButtonPreferenceWorkingColorSpaceApple
            // 
            this.ctmRadioButtonPreferenceWorkingColorSpaceApple.BackColor = System.Drawing.Color.Transparent;
            this.ctmRadioButtonPreferenceWorkingColorSpaceApple.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ctmRadioButtonPreferenceWorkingColorSpaceApple.BackgroundImage")));
            this.ctmRadioButtonPreferenceWorkingColorSpaceApple.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.ctmRadioButtonPreferenceWorkingColorSpaceApple.bBackGroundImage = true;
            this.ctmRadioButtonPreferenceWorkingColorSpaceApple.Checked = false;
            this.ctmRadioButtonPreferenceWorkingColorSpaceApple.Font = new System.Drawing.Font("Verdana", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ctmRadioButtonPreferenceWorkingColorSpaceApple.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.ctmRadioButtonPreferenceWorkingColorSpaceApple.Location = new System.Drawing.Point(0, 40);
            this.ctmRadioButtonPreferenceWorkingColorSpaceApple.Name = "ctmRadioButtonPreferenceWorkingColorSpaceApple";
            this.ctmRadioButtonPreferenceWorkingColorSpaceApple.SelectImage = ((System.Drawing.Image)(resources.GetObject("ctmRadioButtonPreferenceWorkingColorSpaceApple.SelectImage")));
            this.ctmRadioButtonPreferenceWorkingColorSpaceApple.Shadow = true;
            this.ctmRadioButtonPreferenceWorkingColorSpaceApple.Size = new System.Drawing.Size(320, 17);
            this.ctmRadioButtonPreferenceWorkingColorSpaceApple.TabIndex = 10;
            this.ctmRadioButtonPreferenceWorkingColorSpaceApple.TabStop = false;
            this.ctmRadioButtonPreferenceWorkingColorSpaceApple.Text = "E_STR_PREFERENCE_X3FCS_APPLE";
            this.ctmRadioButtonPreferenceWorkingColorSpaceApple.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.ctmRadioButtonPreferenceWorkingColorSpaceApple.usItemNo = ((ushort)(0));
            // 
            // ctmRadioButtonPreferenceWorkingColorSpaceSRGB
            // 
            this.ctmRadioButtonPreferenceWorkingColorSpaceSRGB.BackColor = System.Drawing.Color.Transparent;
            this.ctmRadioButtonPreferenceWorkingColorSpaceSRGB.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ctmRadioButtonPreferenceWorkingColorSpaceSRGB.BackgroundImage")));
            this.ctmRadioButtonPreferenceWorkingColorSpaceSRGB.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.ctmRadioButtonPreferenceWorkingColorSpaceSRGB.bBackGroundImage = true;
            this.ctmRadioButtonPreferenceWorkingColorSpaceSRGB.Checked = false;
            this.ctmRadioButtonPreferenceWorkingColorSpaceSRGB.Font = new System.Drawing.Font("Verdana", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ctmRadioButtonPreferenceWorkingColorSpaceSRGB.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.ctmRadioButtonPreferenceWorkingColorSpaceSRGB.Location = new System.Drawing.Point(0, 20);
            this.ctmRadioButtonPreferenceWorkingColorSpaceSRGB.Name = "ctmRadioButtonPreferenceWorkingColorSpaceSRGB";
            this.ctmRadioButtonPreferenceWorkingColorSpaceSRGB.SelectImage = ((System.Drawing.Image)(resources.GetObject("ctmRadioButtonPreferenceWorkingColorSpaceSRGB.SelectImage")));
            this.ctmRadioButtonPreferenceWorkingColorSpaceSRGB.Shadow = true;
            this.ctmRadioButtonPreferenceWorkingColorSpaceSRGB.Size = new System.Drawing.Size(320, 17);
            this.ctmRadioButtonPreferenceWorkingColorSpaceSRGB.TabIndex = 9;
            this.ctmRadioButtonPreferenceWorkingColorSpaceSRGB.TabStop = false;
            this.ctmRadioButtonPreferenceWorkingColorSpaceSRGB.Text = "E_STR_PREFERENCE_X3FCS_SRGB";
            this.ctmRadioButtonPreferenceWorkingColorSpaceSRGB.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.ctmRadioButtonPreferenceWorkingColorSpaceSRGB.usItemNo = ((ushort)(0));
            // 
            // ctmRadioButtonPreferenceWorkingColorSpaceEXIF
            // 
            this.ctmRadioButtonPreferenceWorkingColorSpaceEXIF.BackColor = System.Drawing.Color.Transparent;
            this.ctmRadioButtonPreferenceWorkingColorSpaceEXIF.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ctmRadioButtonPreferenceWorkingColorSpaceEXIF.BackgroundImage")));
            this.ctmRadioButtonPreferenceWorkingColorSpaceEXIF.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.ctmRadioButtonPreferenceWorkingColorSpaceEXIF.bBackGroundImage = true;
            this.ctmRadioButtonPreferenceWorkingColorSpaceEXIF.Checked = false;
            this.ctmRadioButtonPreferenceWorkingColorSpaceEXIF.Font = new System.Drawing.Font("Verdana", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ctmRadioButtonPreferenceWorkingColorSpaceEXIF.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.ctmRadioButtonPreferenceWorkingColorSpaceEXIF.Location = new System.Drawing.Point(0, 0);
            this.ctmRadioButtonPreferenceWorkingColorSpaceEXIF.Name = "ctmRadioButtonPreferenceWorkingColorSpaceEXIF";
            this.ctmRadioButtonPreferenceWorkingColorSpaceEXIF.SelectImage = ((System.Drawing.Image)(resources.GetObject("ctmRadioButtonPreferenceWorkingColorSpaceEXIF.SelectImage")));
            this.ctmRadioButtonPreferenceWorkingColorSpaceEXIF.Shadow = true;
            this.ctmRadioButtonPreferenceWorkingColorSpaceEXIF.Size = new System.Drawing.Size(320, 17);
            this.ctmRadioButtonPreferenceWorkingColorSpaceEXIF.TabIndex = 8;
            this.ctmRadioButtonPreferenceWorkingColorSpaceEXIF.TabStop = false;
            this.ctmRadioButtonPreferenceWorkingColorSpaceEXIF.Tag = "";
            this.ctmRadioButtonPreferenceWorkingColorSpaceEXIF.Text = "E_STR_PREFERENCE_X3FCS_BURIEDEXIF";
            this.ctmRadioButtonPreferenceWorkingColorSpaceEXIF.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.ctmRadioButtonPreferenceWorkingColorSpaceEXIF.usItemNo = ((ushort)(0));
            // 
            // ctmGroupBoxApplicableAdjustment
            // 
            this.ctmGroupBoxApplicableAdjustment.BackColor = System.Drawing.Color.Transparent;
            this.ctmGroupBoxApplicableAdjustment.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.ctmGroupBoxApplicableAdjustment.Controls.Add(this.ctmRadioButtonPreferenceApplicableAdjustmentPrevious);
            this.ctmGroupBoxApplicableAdjustment.Controls.Add(this.ctmRadioButtonPreferenceApplicableAdjustmentAuto);
            this.ctmGroupBoxApplicableAdjustment.Controls.Add(this.ctmRadioButtonPreferenceApplicableAdjustmentDefault);
            this.ctmGroupBoxApplicableAdjustment.Location = new System.Drawing.Point(349, 261);
            this.ctmGroupBoxApplicableAdjustment.Name = "ctmGroupBoxApplicableAdjustment";
            this.ctmGroupBoxApplicableAdjustment.Size = new System.Drawing.Size(330, 65);
            this.ctmGroupBoxApplicableAdjustment.TabIndex = 39;
            this.ctmGroupBoxApplicableAdjustment.TabStop = false;
            // 
            // ctmGroupBoxApplicableAdjustmentX3I
            // 
            this.ctmGroupBoxApplicableAdjustmentX3I.BackColor = System.Drawing.Color.Transparent;
            this.ctmGroupBoxApplicableAdjustmentX3I.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.ctmGroupBoxApplicableAdjustmentX3I.Controls.Add(this.ctmRadioButtonPreferenceApplicableAdjustmentX3I);
            this.ctmGroupBoxApplicableAdjustmentX3I.Controls.Add(this.ctmRadioButtonPreferenceApplicableAdjustmentAutoX3I);
            this.ctmGroupBoxApplicableAdjustmentX3I.Location = new System.Drawing.Point(349, 368);
            this.ctmGroupBoxApplicableAdjustmentX3I.Name = "ctmGroupBoxApplicableAdjustmentX3I";
            this.ctmGroupBoxApplicableAdjustmentX3I.Size = new System.Drawing.Size(330, 65);
            this.ctmGroupBoxApplicableAdjustmentX3I.TabStop = false;
            // 
            // ctmRadioButtonPreferenceApplicableAdjustmentPrevious
            // 
            this.ctmRadioButtonPreferenceApplicableAdjustmentPrevious.BackColor = System.Drawing.Color.Transparent;
            this.ctmRadioButtonPreferenceApplicableAdjustmentPrevious.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ctmRadioButtonPreferenceApplicableAdjustmentPrevious.BackgroundImage")));
            this.ctmRadioButtonPreferenceApplicableAdjustmentPrevious.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.ctmRadioButtonPreferenceApplicableAdjustmentPrevious.bBackGroundImage = true;
            this.ctmRadioButtonPreferenceApplicableAdjustmentPrevious.Checked = false;
            this.ctmRadioButtonPreferenceApplicableAdjustmentPrevious.Font = new System.Drawing.Font("Verdana", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ctmRadioButtonPreferenceApplicableAdjustmentPrevious.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.ctmRadioButtonPreferenceApplicableAdjustmentPrevious.Location = new System.Drawing.Point(0, 43);
            this.ctmRadioButtonPreferenceApplicableAdjustmentPrevious.Name = "ctmRadioButtonPreferenceApplicableAdjustmentPrevious";
            this.ctmRadioButtonPreferenceApplicableAdjustmentPrevious.SelectImage = ((System.Drawing.Image)(resources.GetObject("ctmRadioButtonPreferenceApplicableAdjustmentPrevious.SelectImage")));
            this.ctmRadioButtonPreferenceApplicableAdjustmentPrevious.Shadow = true;
            this.ctmRadioButtonPreferenceApplicableAdjustmentPrevious.Size = new System.Drawing.Size(320, 17);
            this.ctmRadioButtonPreferenceApplicableAdjustmentPrevious.TabIndex = 17;
            this.ctmRadioButtonPreferenceApplicableAdjustmentPrevious.TabStop = false;
            this.ctmRadioButtonPreferenceApplicableAdjustmentPrevious.Text = "E_STR_PREFERENCE_REV_OPENING_USE_PREVIOUS";
            this.ctmRadioButtonPreferenceApplicableAdjustmentPrevious.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.ctmRadioButtonPreferenceApplicableAdjustmentPrevious.usItemNo = ((ushort)(0));
            // 
            // ctmRadioButtonPreferenceApplicableAdjustmentAutoX3I
            // 
            this.ctmRadioButtonPreferenceApplicableAdjustmentAutoX3I.BackColor = System.Drawing.Color.Transparent;
            this.ctmRadioButtonPreferenceApplicableAdjustmentAutoX3I.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ctmRadioButtonPreferenceApplicableAdjustmentAutoX3I.BackgroundImage")));
            this.ctmRadioButtonPreferenceApplicableAdjustmentAutoX3I.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.ctmRadioButtonPreferenceApplicableAdjustmentAutoX3I.bBackGroundImage = true;
            this.ctmRadioButtonPreferenceApplicableAdjustmentAutoX3I.Checked = false;
            this.ctmRadioButtonPreferenceApplicableAdjustmentAutoX3I.Font = new System.Drawing.Font("Verdana", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ctmRadioButtonPreferenceApplicableAdjustmentAutoX3I.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.ctmRadioButtonPreferenceApplicableAdjustmentAutoX3I.Location = new System.Drawing.Point(0, 23);
            this.ctmRadioButtonPreferenceApplicableAdjustmentAutoX3I.Name = "ctmRadioButtonPreferenceApplicableAdjustmentAutoX3I";
            this.ctmRadioButtonPreferenceApplicableAdjustmentAutoX3I.SelectImage = ((System.Drawing.Image)(resources.GetObject("ctmRadioButtonPreferenceApplicableAdjustmentAutoX3I.SelectImage")));
            this.ctmRadioButtonPreferenceApplicableAdjustmentAutoX3I.Shadow = true;
            this.ctmRadioButtonPreferenceApplicableAdjustmentAutoX3I.Size = new System.Drawing.Size(320, 17);
            this.ctmRadioButtonPreferenceApplicableAdjustmentAutoX3I.TabIndex = 16;
            this.ctmRadioButtonPreferenceApplicableAdjustmentAutoX3I.TabStop = false;
            this.ctmRadioButtonPreferenceApplicableAdjustmentAutoX3I.Text = "E_STR_PREFERENCE_REV_OPENING_AUTO_ALLWAYS_X3I";
            this.ctmRadioButtonPreferenceApplicableAdjustmentAutoX3I.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.ctmRadioButtonPreferenceApplicableAdjustmentAutoX3I.usItemNo = ((ushort)(0));
            // 
            // ctmRadioButtonPreferenceApplicableAdjustmentX3I
            // 
            this.ctmRadioButtonPreferenceApplicableAdjustmentX3I.BackColor = System.Drawing.Color.Transparent;
            this.ctmRadioButtonPreferenceApplicableAdjustmentX3I.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ctmRadioButtonPreferenceApplicableAdjustmentX3I.BackgroundImage")));
            this.ctmRadioButtonPreferenceApplicableAdjustmentX3I.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.ctmRadioButtonPreferenceApplicableAdjustmentX3I.bBackGroundImage = true;
            this.ctmRadioButtonPreferenceApplicableAdjustmentX3I.Checked = false;
            this.ctmRadioButtonPreferenceApplicableAdjustmentX3I.Font = new System.Drawing.Font("Verdana", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ctmRadioButtonPreferenceApplicableAdjustmentX3I.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.ctmRadioButtonPreferenceApplicableAdjustmentX3I.Location = new System.Drawing.Point(0, 3);
            this.ctmRadioButtonPreferenceApplicableAdjustmentX3I.Name = "ctmRadioButtonPreferenceApplicableAdjustmentX3I";
            this.ctmRadioButtonPreferenceApplicableAdjustmentX3I.SelectImage = ((System.Drawing.Image)(resources.GetObject("ctmRadioButtonPreferenceApplicableAdjustmentX3I.SelectImage")));
            this.ctmRadioButtonPreferenceApplicableAdjustmentX3I.Shadow = true;
            this.ctmRadioButtonPreferenceApplicableAdjustmentX3I.Size = new System.Drawing.Size(320, 17);
            this.ctmRadioButtonPreferenceApplicableAdjustmentX3I.TabIndex = 15;
            this.ctmRadioButtonPreferenceApplicableAdjustmentX3I.TabStop = false;
            this.ctmRadioButtonPreferenceApplicableAdjustmentX3I.Tag = "";
            this.ctmRadioButtonPreferenceApplicableAdjustmentX3I.Text = "E_STR_PREFERENCE_REV_OPENING_X3I_ALLWAYS";
            this.ctmRadioButtonPreferenceApplicableAdjustmentX3I.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.ctmRadioButtonPreferenceApplicableAdjustmentX3I.usItemNo = ((ushort)(0));
            // 
            // ctmRadioButtonPreferenceApplicableAdjustmentAuto
            // 
            this.ctmRadioButtonPreferenceApplicableAdjustmentAuto.BackColor = System.Drawing.Color.Transparent;
            this.ctmRadioButtonPreferenceApplicableAdjustmentAuto.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ctmRadioButtonPreferenceApplicableAdjustmentAuto.BackgroundImage")));
            this.ctmRadioButtonPreferenceApplicableAdjustmentAuto.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.ctmRadioButtonPreferenceApplicableAdjustmentAuto.bBackGroundImage = true;
            this.ctmRadioButtonPreferenceApplicableAdjustmentAuto.Checked = false;
            this.ctmRadioButtonPreferenceApplicableAdjustmentAuto.Font = new System.Drawing.Font("Verdana", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ctmRadioButtonPreferenceApplicableAdjustmentAuto.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.ctmRadioButtonPreferenceApplicableAdjustmentAuto.Location = new System.Drawing.Point(0, 23);
            this.ctmRadioButtonPreferenceApplicableAdjustmentAuto.Name = "ctmRadioButtonPreferenceApplicableAdjustmentAuto";
            this.ctmRadioButtonPreferenceApplicableAdjustmentAuto.SelectImage = ((System.Drawing.Image)(resources.GetObject("ctmRadioButtonPreferenceApplicableAdjustmentAuto.SelectImage")));
            this.ctmRadioButtonPreferenceApplicableAdjustmentAuto.Shadow = true;
            this.ctmRadioButtonPreferenceApplicableAdjustmentAuto.Size = new System.Drawing.Size(320, 17);
            this.ctmRadioButtonPreferenceApplicableAdjustmentAuto.TabIndex = 16;
            this.ctmRadioButtonPreferenceApplicableAdjustmentAuto.TabStop = false;
            this.ctmRadioButtonPreferenceApplicableAdjustmentAuto.Text = "E_STR_PREFERENCE_REV_OPENING_AUTO_ALLWAYS";
            this.ctmRadioButtonPreferenceApplicableAdjustmentAuto.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.ctmRadioButtonPreferenceApplicableAdjustmentAuto.usItemNo = ((ushort)(0));
            // 
            // ctmRadioButtonPreferenceApplicableAdjustmentDefault
            // 
            this.ctmRadioButtonPreferenceApplicableAdjustmentDefault.BackColor = System.Drawing.Color.Transparent;
            this.ctmRadioButtonPreferenceApplicableAdjustmentDefault.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ctmRadioButtonPreferenceApplicableAdjustmentDefault.BackgroundImage")));
            this.ctmRadioButtonPreferenceApplicableAdjustmentDefault.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.ctmRadioButtonPreferenceApplicableAdjustmentDefault.bBackGroundImage = true;
            this.ctmRadioButtonPreferenceApplicableAdjustmentDefault.Checked = false;
            this.ctmRadioButtonPreferenceApplicableAdjustmentDefault.Font = new System.Drawing.Font("Verdana", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ctmRadioButtonPreferenceApplicableAdjustmentDefault.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.ctmRadioButtonPreferenceApplicableAdjustmentDefault.Location = new System.Drawing.Point(0, 3);
            this.ctmRadioButtonPreferenceApplicableAdjustmentDefault.Name = "ctmRadioButtonPreferenceApplicableAdjustmentDefault";
            this.ctmRadioButtonPreferenceApplicableAdjustmentDefault.SelectImage = ((System.Drawing.Image)(resources.GetObject("ctmRadioButtonPreferenceApplicableAdjustmentDefault.SelectImage")));
            this.ctmRadioButtonPreferenceApplicableAdjustmentDefault.Shadow = true;
            this.ctmRadioButtonPreferenceApplicableAdjustmentDefault.Size = new System.Drawing.Size(320, 17);
            this.ctmRadioButtonPreferenceApplicableAdjustmentDefault.TabIndex = 15;
            this.ctmRadioButtonPreferenceApplicableAdjustmentDefault.TabStop = false;
            this.ctmRadioButtonPreferenceApplicableAdjustmentDefault.Tag = "";
            this.ctmRadioButtonPreferenceApplicableAdjustmentDefault.Text = "E_STR_PREFERENCE_REV_OPENING_X3F_ALLWAYS";
            this.ctmRadioButtonPreferenceApplicableAdjustmentDefault.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.ctmRadioButtonPreferenceApplicableAdjustmentDefault.usItemNo = ((ushort)(0));
            // 
            // ctmGroupBoxDisplaySizeCharacterIcon
            // 
            this.ctmGroupBoxDisplaySizeCharacterIcon.BackColor = System.Drawing.Color.Transparent;
            this.ctmGroupBoxDisplaySizeCharacterIcon.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.ctmGroupBoxDisplaySizeCharacterIcon.Controls.Add(this.ctmRadioButtonPreferenceDisplaySizeCharacterIconLarge);
            this.ctmGroupBoxDisplaySizeCharacterIcon.Controls.Add(this.ctmRadioButtonPreferenceDisplaySizeCharacterIconMedium);
            this.ctmGroupBoxDisplaySizeCharacterIcon.Controls.Add(this.ctmRadioButtonPreferenceDisplaySizeCharacterIconNormal);
            this.ctmGroupBoxDisplaySizeCharacterIcon.Location = new System.Drawing.Point(17, 250);
            this.ctmGroupBoxDisplaySizeCharacterIcon.Name = "ctmGroupBoxDisplaySizeCharacterIcon";
            this.ctmGroupBoxDisplaySizeCharacterIcon.Size = new System.Drawing.Size(330, 65);
            this.ctmGroupBoxDisplaySizeCharacterIcon.TabIndex = 42;
            this.ctmGroupBoxDisplaySizeCharacterIcon.TabStop = false;
            // 
            // ctmRadioButtonPreferenceDisplaySizeCharacterIconLarge
            // 
            this.ctmRadioButtonPreferenceDisplaySizeCharacterIconLarge.BackColor = System.Drawing.Color.Transparent;
            this.ctmRadioButtonPreferenceDisplaySizeCharacterIconLarge.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ctmRadioButtonPreferenceDisplaySizeCharacterIconLarge.BackgroundImage")));
            this.ctmRadioButtonPreferenceDisplaySizeCharacterIconLarge.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.ctmRadioButtonPreferenceDisplaySizeCharacterIconLarge.bBackGroundImage = true;
            this.ctmRadioButtonPreferenceDisplaySizeCharacterIconLarge.Checked = false;
            this.ctmRadioButtonPreferenceDisplaySizeCharacterIconLarge.Font = new System.Drawing.Font("Verdana", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ctmRadioButtonPreferenceDisplaySizeCharacterIconLarge.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.ctmRadioButtonPreferenceDisplaySizeCharacterIconLarge.Location = new System.Drawing.Point(0, 43);
            this.ctmRadioButtonPreferenceDisplaySizeCharacterIconLarge.Name = "ctmRadioButtonPreferenceDisplaySizeCharacterIconLarge";
            this.ctmRadioButtonPreferenceDisplaySizeCharacterIconLarge.SelectImage = ((System.Drawing.Image)(resources.GetObject("ctmRadioButtonPreferenceDisplaySizeCharacterIconLarge.SelectImage")));
            this.ctmRadioButtonPreferenceDisplaySizeCharacterIconLarge.Shadow = true;
            this.ctmRadioButtonPreferenceDisplaySizeCharacterIconLarge.Size = new System.Drawing.Size(320, 17);
            this.ctmRadioButtonPreferenceDisplaySizeCharacterIconLarge.TabIndex = 20;
            this.ctmRadioButtonPreferenceDisplaySizeCharacterIconLarge.TabStop = false;
            this.ctmRadioButtonPreferenceDisplaySizeCharacterIconLarge.Text = "E_STR_PREFERENCE_ICON_SIZE_150";
            this.ctmRadioButtonPreferenceDisplaySizeCharacterIconLarge.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.ctmRadioButtonPreferenceDisplaySizeCharacterIconLarge.usItemNo = ((ushort)(0));
            // 
            // ctmRadioButtonPreferenceDisplaySizeCharacterIconMedium
            // 
            this.ctmRadioButtonPreferenceDisplaySizeCharacterIconMedium.BackColor = System.Drawing.Color.Transparent;
            this.ctmRadioButtonPreferenceDisplaySizeCharacterIconMedium.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ctmRadioButtonPreferenceDisplaySizeCharacterIconMedium.BackgroundImage")));
            this.ctmRadioButtonPreferenceDisplaySizeCharacterIconMedium.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.ctmRadioButtonPreferenceDisplaySizeCharacterIconMedium.bBackGroundImage = true;
            this.ctmRadioButtonPreferenceDisplaySizeCharacterIconMedium.Checked = false;
            this.ctmRadioButtonPreferenceDisplaySizeCharacterIconMedium.Font = new System.Drawing.Font("Verdana", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ctmRadioButtonPreferenceDisplaySizeCharacterIconMedium.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.ctmRadioButtonPreferenceDisplaySizeCharacterIconMedium.Location = new System.Drawing.Point(0, 23);
            this.ctmRadioButtonPreferenceDisplaySizeCharacterIconMedium.Name = "ctmRadioButtonPreferenceDisplaySizeCharacterIconMedium";
            this.ctmRadioButtonPreferenceDisplaySizeCharacterIconMedium.SelectImage = ((System.Drawing.Image)(resources.GetObject("ctmRadioButtonPreferenceDisplaySizeCharacterIconMedium.SelectImage")));
            this.ctmRadioButtonPreferenceDisplaySizeCharacterIconMedium.Shadow = true;
            this.ctmRadioButtonPreferenceDisplaySizeCharacterIconMedium.Size = new System.Drawing.Size(320, 17);
            this.ctmRadioButtonPreferenceDisplaySizeCharacterIconMedium.TabIndex = 19;
            this.ctmRadioButtonPreferenceDisplaySizeCharacterIconMedium.TabStop = false;
            this.ctmRadioButtonPreferenceDisplaySizeCharacterIconMedium.Text = "E_STR_PREFERENCE_ICON_SIZE_125";
            this.ctmRadioButtonPreferenceDisplaySizeCharacterIconMedium.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.ctmRadioButtonPreferenceDisplaySizeCharacterIconMedium.usItemNo = ((ushort)(0));
            // 
            // ctmRadioButtonPreferenceDisplaySizeCharacterIconNormal
            // 
            this.ctmRadioButtonPreferenceDisplaySizeCharacterIconNormal.BackColor = System.Drawing.Color.Transparent;
            this.ctmRadioButtonPreferenceDisplaySizeCharacterIconNormal.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ctmRadioButtonPreferenceDisplaySizeCharacterIconNormal.BackgroundImage")));
            this.ctmRadioButtonPreferenceDisplaySizeCharacterIconNormal.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.ctmRadioButtonPreferenceDisplaySizeCharacterIconNormal.bBackGroundImage = true;
            this.ctmRadioButtonPreferenceDisplaySizeCharacterIconNormal.Checked = false;
            this.ctmRadioButtonPreferenceDisplaySizeCharacterIconNormal.Font = new System.Drawing.Font("Verdana", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ctmRadioButtonPreferenceDisplaySizeCharacterIconNormal.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.ctmRadioButtonPreferenceDisplaySizeCharacterIconNormal.Location = new System.Drawing.Point(0, 3);
            this.ctmRadioButtonPreferenceDisplaySizeCharacterIconNormal.Name = "ctmRadioButtonPreferenceDisplaySizeCharacterIconNormal";
            this.ctmRadioButtonPreferenceDisplaySizeCharacterIconNormal.SelectImage = ((System.Drawing.Image)(resources.GetObject("ctmRadioButtonPreferenceDisplaySizeCharacterIconNormal.SelectImage")));
            this.ctmRadioButtonPreferenceDisplaySizeCharacterIconNormal.Shadow = true;
            this.ctmRadioButtonPreferenceDisplaySizeCharacterIconNormal.Size = new System.Drawing.Size(320, 17);
            this.ctmRadioButtonPreferenceDisplaySizeCharacterIconNormal.TabIndex = 18;
            this.ctmRadioButtonPreferenceDisplaySizeCharacterIconNormal.TabStop = false;
            this.ctmRadioButtonPreferenceDisplaySizeCharacterIconNormal.Tag = "";
            this.ctmRadioButtonPreferenceDisplaySizeCharacterIconNormal.Text = "E_STR_PREFERENCE_ICON_SIZE_100";
            this.ctmRadioButtonPreferenceDisplaySizeCharacterIconNormal.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.ctmRadioButtonPreferenceDisplaySizeCharacterIconNormal.usItemNo = ((ushort)(0));
            // 
            // ctmShadowLabelPreferenceX3IEdit
            // 
            this.ctmShadowLabelPreferenceX3IEdit.BackColor = System.Drawing.Color.Transparent;
            this.ctmShadowLabelPreferenceX3IEdit.fAlignment = 0F;
            this.ctmShadowLabelPreferenceX3IEdit.Font = new System.Drawing.Font("Verdana", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ctmShadowLabelPreferenceX3IEdit.Location = new System.Drawing.Point(7, 93);
            this.ctmShadowLabelPreferenceX3IEdit.Name = "ctmShadowLabelPreferenceX3IEdit";
            this.ctmShadowLabelPreferenceX3IEdit.Shadow = true;
            this.ctmShadowLabelPreferenceX3IEdit.Size = new System.Drawing.Size(320, 14);
            this.ctmShadowLabelPreferenceX3IEdit.TabIndex = 0;
            this.ctmShadowLabelPreferenceX3IEdit.TabStop = false;
            this.ctmShadowLabelPreferenceX3IEdit.Text = "E_STR_PREFERENCE_X3I_EDIT_WINDOW_SETTING";
            this.ctmShadowLabelPreferenceX3IEdit.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.ctmShadowLabelPreferenceX3IEdit.TextColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.ctmShadowLabelPreferenceX3IEdit.TextFont = new System.Drawing.Font("Verdana", 7F);
            // 
            // ctmShadowLabelPreferenceMovieApplication
            // 
            this.ctmShadowLabelPreferenceMovieApplication.BackColor = System.Drawing.Color.Transparent;
            this.ctmShadowLabelPreferenceMovieApplication.fAlignment = 0F;
            this.ctmShadowLabelPreferenceMovieApplication.Font = new System.Drawing.Font("Verdana", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ctmShadowLabelPreferenceMovieApplication.Location = new System.Drawing.Point(678, 435);
            this.ctmShadowLabelPreferenceMovieApplication.Name = "ctmShadowLabelPreferenceMovieApplication";
            this.ctmShadowLabelPreferenceMovieApplication.Shadow = true;
            this.ctmShadowLabelPreferenceMovieApplication.Size = new System.Drawing.Size(320, 14);
            this.ctmShadowLabelPreferenceMovieApplication.TabIndex = 0;
            this.ctmShadowLabelPreferenceMovieApplication.TabStop = false;
            this.ctmShadowLabelPreferenceMovieApplication.Text = "E_STR_PREFERENCE_ANIMATIONAPP";
            this.ctmShadowLabelPreferenceMovieApplication.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.ctmShadowLabelPreferenceMovieApplication.TextColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.ctmShadowLabelPreferenceMovieApplication.TextFont = new System.Drawing.Font("Verdana", 7F);
            // 
            // ctmGroupBoxResetMode
            // 
            this.ctmGroupBoxResetMode.BackColor = System.Drawing.Color.Transparent;
            this.ctmGroupBoxResetMode.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.ctmGroupBoxResetMode.Controls.Add(this.ctmRadioButtonPreferenceResetMode0Reset);
            this.ctmGroupBoxResetMode.Controls.Add(this.ctmRadioButtonPreferenceResetModeSetting);
            this.ctmGroupBoxResetMode.Location = new System.Drawing.Point(349, 449);
            this.ctmGroupBoxResetMode.Name = "ctmGroupBoxResetMode";
            this.ctmGroupBoxResetMode.Size = new System.Drawing.Size(330, 48);
            this.ctmGroupBoxResetMode.TabIndex = 47;
            this.ctmGroupBoxResetMode.TabStop = false;
            // 
            // ctmRadioButtonPreferenceResetMode0Reset
            // 
            this.ctmRadioButtonPreferenceResetMode0Reset.BackColor = System.Drawing.Color.Transparent;
            this.ctmRadioButtonPreferenceResetMode0Reset.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ctmRadioButtonPreferenceResetMode0Reset.BackgroundImage")));
            this.ctmRadioButtonPreferenceResetMode0Reset.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.ctmRadioButtonPreferenceResetMode0Reset.bBackGroundImage = true;
            this.ctmRadioButtonPreferenceResetMode0Reset.Checked = false;
            this.ctmRadioButtonPreferenceResetMode0Reset.Font = new System.Drawing.Font("Verdana", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ctmRadioButtonPreferenceResetMode0Reset.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.ctmRadioButtonPreferenceResetMode0Reset.Location = new System.Drawing.Point(0, 23);
            this.ctmRadioButtonPreferenceResetMode0Reset.Name = "ctmRadioButtonPreferenceResetMode0Reset";
            this.ctmRadioButtonPreferenceResetMode0Reset.SelectImage = ((System.Drawing.Image)(resources.GetObject("ctmRadioButtonPreferenceResetMode0Reset.SelectImage")));
            this.ctmRadioButtonPreferenceResetMode0Reset.Shadow = true;
            this.ctmRadioButtonPreferenceResetMode0Reset.Size = new System.Drawing.Size(320, 17);
            this.ctmRadioButtonPreferenceResetMode0Reset.TabIndex = 23;
            this.ctmRadioButtonPreferenceResetMode0Reset.TabStop = false;
            this.ctmRadioButtonPreferenceResetMode0Reset.Text = "E_STR_PREFERENCE_RESET_ZERO";
            this.ctmRadioButtonPreferenceResetMode0Reset.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.ctmRadioButtonPreferenceResetMode0Reset.usItemNo = ((ushort)(0));
            // 
            // ctmRadioButtonPreferenceResetModeSetting
            // 
            this.ctmRadioButtonPreferenceResetModeSetting.BackColor = System.Drawing.Color.Transparent;
            this.ctmRadioButtonPreferenceResetModeSetting.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ctmRadioButtonPreferenceResetModeSetting.BackgroundImage")));
            this.ctmRadioButtonPreferenceResetModeSetting.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.ctmRadioButtonPreferenceResetModeSetting.bBackGroundImage = true;
            this.ctmRadioButtonPreferenceResetModeSetting.Checked = false;
            this.ctmRadioButtonPreferenceResetModeSetting.Font = new System.Drawing.Font("Verdana", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ctmRadioButtonPreferenceResetModeSetting.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.ctmRadioButtonPreferenceResetModeSetting.Location = new System.Drawing.Point(0, 3);
            this.ctmRadioButtonPreferenceResetModeSetting.Name = "ctmRadioButtonPreferenceResetModeSetting";
            this.ctmRadioButtonPreferenceResetModeSetting.SelectImage = ((System.Drawing.Image)(resources.GetObject("ctmRadioButtonPreferenceResetModeSetting.SelectImage")));
            this.ctmRadioButtonPreferenceResetModeSetting.Shadow = true;
            this.ctmRadioButtonPreferenceResetModeSetting.Size = new System.Drawing.Size(320, 17);
            this.ctmRadioButtonPreferenceResetModeSetting.TabIndex = 22;
            this.ctmRadioButtonPreferenceResetModeSetting.TabStop = false;
            this.ctmRadioButtonPreferenceResetModeSetting.Tag = "";
            this.ctmRadioButtonPreferenceResetModeSetting.Text = "E_STR_PREFERENCE_RESET_CAPT";
            this.ctmRadioButtonPreferenceResetModeSetting.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.ctmRadioButtonPreferenceResetModeSetting.usItemNo = ((ushort)(0));
            // 
            // ctmShadowLabelDefaultSaving
            // 
            this.ctmShadowLabelDefaultSaving.BackColor = System.Drawing.Color.Transparent;
            this.ctmShadowLabelDefaultSaving.fAlignment = 0F;
            this.ctmShadowLabelDefaultSaving.Font = new System.Drawing.Font("Verdana", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ctmShadowLabelDefaultSaving.Location = new System.Drawing.Point(345, 152);
            this.ctmShadowLabelDefaultSaving.Name = "ctmShadowLabelDefaultSaving";
            this.ctmShadowLabelDefaultSaving.Shadow = true;
            this.ctmShadowLabelDefaultSaving.Size = new System.Drawing.Size(320, 14);
            this.ctmShadowLabelDefaultSaving.TabIndex = 0;
            this.ctmShadowLabelDefaultSaving.TabStop = false;
            this.ctmShadowLabelDefaultSaving.Text = "E_STR_PREFERENCE_DEFAULTSAVEPLACE";
            this.ctmShadowLabelDefaultSaving.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.ctmShadowLabelDefaultSaving.TextColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.ctmShadowLabelDefaultSaving.TextFont = new System.Drawing.Font("Verdana", 7F);
            // 
            // ctmShadowLabelPreferenceApplicableAdjustment
            // 
            this.ctmShadowLabelPreferenceApplicableAdjustment.BackColor = System.Drawing.Color.Transparent;
            this.ctmShadowLabelPreferenceApplicableAdjustment.fAlignment = 0F;
            this.ctmShadowLabelPreferenceApplicableAdjustment.Font = new System.Drawing.Font("Verdana", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ctmShadowLabelPreferenceApplicableAdjustment.Location = new System.Drawing.Point(345, 233);
            this.ctmShadowLabelPreferenceApplicableAdjustment.Name = "ctmShadowLabelPreferenceApplicableAdjustment";
            this.ctmShadowLabelPreferenceApplicableAdjustment.Shadow = true;
            this.ctmShadowLabelPreferenceApplicableAdjustment.Size = new System.Drawing.Size(320, 14);
            this.ctmShadowLabelPreferenceApplicableAdjustment.TabIndex = 0;
            this.ctmShadowLabelPreferenceApplicableAdjustment.TabStop = false;
            this.ctmShadowLabelPreferenceApplicableAdjustment.Text = "E_STR_PREFERENCE_REV_OPENING_SETTING";
            this.ctmShadowLabelPreferenceApplicableAdjustment.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.ctmShadowLabelPreferenceApplicableAdjustment.TextColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.ctmShadowLabelPreferenceApplicableAdjustment.TextFont = new System.Drawing.Font("Verdana", 7F);
            // 
            // ctmShadowLabelPreferenceApplicableAdjustmentX3I
            // 
            this.ctmShadowLabelPreferenceApplicableAdjustmentX3I.BackColor = System.Drawing.Color.Transparent;
            this.ctmShadowLabelPreferenceApplicableAdjustmentX3I.fAlignment = 0F;
            this.ctmShadowLabelPreferenceApplicableAdjustmentX3I.Font = new System.Drawing.Font("Verdana", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ctmShadowLabelPreferenceApplicableAdjustmentX3I.Location = new System.Drawing.Point(345, 336);
            this.ctmShadowLabelPreferenceApplicableAdjustmentX3I.Name = "ctmShadowLabelPreferenceApplicableAdjustmentX3I";
            this.ctmShadowLabelPreferenceApplicableAdjustmentX3I.Shadow = true;
            this.ctmShadowLabelPreferenceApplicableAdjustmentX3I.Size = new System.Drawing.Size(320, 14);
            this.ctmShadowLabelPreferenceApplicableAdjustmentX3I.TabIndex = 0;
            this.ctmShadowLabelPreferenceApplicableAdjustmentX3I.TabStop = false;
            this.ctmShadowLabelPreferenceApplicableAdjustmentX3I.Text = "E_STR_PREFERENCE_REV_OPENING_SETTING_X3I";
            this.ctmShadowLabelPreferenceApplicableAdjustmentX3I.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.ctmShadowLabelPreferenceApplicableAdjustmentX3I.TextColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.ctmShadowLabelPreferenceApplicableAdjustmentX3I.TextFont = new System.Drawing.Font("Verdana", 7F);
            // 
            // ctmShadowLabelPreferenceDisplaySizeCharacterIcon
            // 
            this.ctmShadowLabelPreferenceDisplaySizeCharacterIcon.BackColor = System.Drawing.Color.Transparent;
            this.ctmShadowLabelPreferenceDisplaySizeCharacterIcon.fAlignment = 0F;
            this.ctmShadowLabelPreferenceDisplaySizeCharacterIcon.Font = new System.Drawing.Font("Verdana", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ctmShadowLabelPreferenceDisplaySizeCharacterIcon.Location = new System.Drawing.Point(7, 221);
            this.ctmShadowLabelPreferenceDisplaySizeCharacterIcon.Name = "ctmShadowLabelPreferenceDisplaySizeCharacterIcon";
            this.ctmShadowLabelPreferenceDisplaySizeCharacterIcon.Shadow = true;
            this.ctmShadowLabelPreferenceDisplaySizeCharacterIcon.Size = new System.Drawing.Size(320, 14);
            this.ctmShadowLabelPreferenceDisplaySizeCharacterIcon.TabIndex = 0;
            this.ctmShadowLabelPreferenceDisplaySizeCharacterIcon.TabStop = false;
            this.ctmShadowLabelPreferenceDisplaySizeCharacterIcon.Text = "E_STR_PREFERENCE_ICON_SIZE_TITLE";
            this.ctmShadowLabelPreferenceDisplaySizeCharacterIcon.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.ctmShadowLabelPreferenceDisplaySizeCharacterIcon.TextColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.ctmShadowLabelPreferenceDisplaySizeCharacterIcon.TextFont = new System.Drawing.Font("Verdana", 7F);
            // 
            // ctmShadowLabelPreferenceResetMode
            // 
            this.ctmShadowLabelPreferenceResetMode.BackColor = System.Drawing.Color.Transparent;
            this.ctmShadowLabelPreferenceResetMode.fAlignment = 0F;
            this.ctmShadowLabelPreferenceResetMode.Font = new System.Drawing.Font("Verdana", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ctmShadowLabelPreferenceResetMode.Location = new System.Drawing.Point(345, 420);
            this.ctmShadowLabelPreferenceResetMode.Name = "ctmShadowLabelPreferenceResetMode";
            this.ctmShadowLabelPreferenceResetMode.Shadow = true;
            this.ctmShadowLabelPreferenceResetMode.Size = new System.Drawing.Size(320, 14);
            this.ctmShadowLabelPreferenceResetMode.TabIndex = 0;
            this.ctmShadowLabelPreferenceResetMode.TabStop = false;
            this.ctmShadowLabelPreferenceResetMode.Text = "E_STR_PREFERENCE_RESETMODE_TITLE";
            this.ctmShadowLabelPreferenceResetMode.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.ctmShadowLabelPreferenceResetMode.TextColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.ctmShadowLabelPreferenceResetMode.TextFont = new System.Drawing.Font("Verdana", 7F);
            // 
            // ctmShadowLabelPreferenceWorkingColorSpace
            // 
            this.ctmShadowLabelPreferenceWorkingColorSpace.BackColor = System.Drawing.Color.Transparent;
            this.ctmShadowLabelPreferenceWorkingColorSpace.fAlignment = 0F;
            this.ctmShadowLabelPreferenceWorkingColorSpace.Font = new System.Drawing.Font("Verdana", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ctmShadowLabelPreferenceWorkingColorSpace.Location = new System.Drawing.Point(345, 5);
            this.ctmShadowLabelPreferenceWorkingColorSpace.Name = "ctmShadowLabelPreferenceWorkingColorSpace";
            this.ctmShadowLabelPreferenceWorkingColorSpace.Shadow = true;
            this.ctmShadowLabelPreferenceWorkingColorSpace.Size = new System.Drawing.Size(320, 14);
            this.ctmShadowLabelPreferenceWorkingColorSpace.TabIndex = 0;
            this.ctmShadowLabelPreferenceWorkingColorSpace.TabStop = false;
            this.ctmShadowLabelPreferenceWorkingColorSpace.Text = "E_STR_PREFERENCE_X3FCS";
            this.ctmShadowLabelPreferenceWorkingColorSpace.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.ctmShadowLabelPreferenceWorkingColorSpace.TextColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.ctmShadowLabelPreferenceWorkingColorSpace.TextFont = new System.Drawing.Font("Verdana", 7F);
            // 
            // ctmCheckBoxPreferenceDisplayAllWarning
            // 
            this.ctmCheckBoxPreferenceDisplayAllWarning.BackColor = System.Drawing.Color.Transparent;
            this.ctmCheckBoxPreferenceDisplayAllWarning.Checked = false;
            this.ctmCheckBoxPreferenceDisplayAllWarning.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.ctmCheckBoxPreferenceDisplayAllWarning.Image = ((System.Drawing.Image)(resources.GetObject("ctmCheckBoxPreferenceDisplayAllWarning.Image")));
            this.ctmCheckBoxPreferenceDisplayAllWarning.Location = new System.Drawing.Point(17, 56);
            this.ctmCheckBoxPreferenceDisplayAllWarning.Name = "ctmCheckBoxPreferenceDisplayAllWarning";
            this.ctmCheckBoxPreferenceDisplayAllWarning.Size = new System.Drawing.Size(320, 14);
            this.ctmCheckBoxPreferenceDisplayAllWarning.TabIndex = 2;
            this.ctmCheckBoxPreferenceDisplayAllWarning.TabStop = false;
            this.ctmCheckBoxPreferenceDisplayAllWarning.Text = "E_STR_PREFERENCE_DISPLAYSETTING_JPEGALT";
            // 
            // ctmCheckBoxPreferenceDisplayModeFullRes
            // 
            this.ctmCheckBoxPreferenceDisplayModeFullRes.BackColor = System.Drawing.Color.Transparent;
            this.ctmCheckBoxPreferenceDisplayModeFullRes.Checked = false;
            this.ctmCheckBoxPreferenceDisplayModeFullRes.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.ctmCheckBoxPreferenceDisplayModeFullRes.Image = ((System.Drawing.Image)(resources.GetObject("ctmCheckBoxPreferenceDisplayModeFullRes.Image")));
            this.ctmCheckBoxPreferenceDisplayModeFullRes.Location = new System.Drawing.Point(691, 380);
            this.ctmCheckBoxPreferenceDisplayModeFullRes.Name = "ctmCheckBoxPreferenceDisplayModeFullRes";
            this.ctmCheckBoxPreferenceDisplayModeFullRes.Size = new System.Drawing.Size(320, 14);
            this.ctmCheckBoxPreferenceDisplayModeFullRes.TabIndex = 3;
            this.ctmCheckBoxPreferenceDisplayModeFullRes.TabStop = false;
            this.ctmCheckBoxPreferenceDisplayModeFullRes.Text = "E_STR_PREFERENCE_BWALT";
            // 
            // ctmShadowLabelMerrill
            // 
            this.ctmShadowLabelMerrill.BackColor = System.Drawing.Color.Transparent;
            this.ctmShadowLabelMerrill.fAlignment = 0F;
            this.ctmShadowLabelMerrill.Font = new System.Drawing.Font("Verdana", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ctmShadowLabelMerrill.Location = new System.Drawing.Point(678, 350);
            this.ctmShadowLabelMerrill.Name = "ctmShadowLabelMerrill";
            this.ctmShadowLabelMerrill.Shadow = true;
            this.ctmShadowLabelMerrill.Size = new System.Drawing.Size(320, 14);
            this.ctmShadowLabelMerrill.TabIndex = 0;
            this.ctmShadowLabelMerrill.TabStop = false;
            this.ctmShadowLabelMerrill.Text = "E_STR_PREFERENCE_MODE_SETTING_TITLE";
            this.ctmShadowLabelMerrill.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.ctmShadowLabelMerrill.TextColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.ctmShadowLabelMerrill.TextFont = new System.Drawing.Font("Verdana", 7F);
            // 
            // ctmCheckBoxMerrillFullRes
            // 
            this.ctmCheckBoxMerrillFullRes.BackColor = System.Drawing.Color.Transparent;
            this.ctmCheckBoxMerrillFullRes.Checked = false;
            this.ctmCheckBoxMerrillFullRes.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.ctmCheckBoxMerrillFullRes.Image = ((System.Drawing.Image)(resources.GetObject("ctmCheckBoxPreferenceDisplayModeFullRes.Image")));
            this.ctmCheckBoxMerrillFullRes.Location = new System.Drawing.Point(691, 400);
            this.ctmCheckBoxMerrillFullRes.Name = "ctmCheckBoxPreferenceDisplayModeFullRes2";
            this.ctmCheckBoxMerrillFullRes.Size = new System.Drawing.Size(320, 14);
            this.ctmCheckBoxMerrillFullRes.TabIndex = 3;
            this.ctmCheckBoxMerrillFullRes.TabStop = false;
            this.ctmCheckBoxMerrillFullRes.Text = "E_STR_PREFERENCE_MODE_SETTING_CLICK";
            // 
            // ctmCheckBoxPreferenceDisplayModePre
            // 
            this.ctmCheckBoxPreferenceDisplayModePre.BackColor = System.Drawing.Color.Transparent;
            this.ctmCheckBoxPreferenceDisplayModePre.Checked = false;
            this.ctmCheckBoxPreferenceDisplayModePre.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.ctmCheckBoxPreferenceDisplayModePre.Image = ((System.Drawing.Image)(resources.GetObject("ctmCheckBoxPreferenceDisplayModeFullRes.Image")));
            this.ctmCheckBoxPreferenceDisplayModePre.Location = new System.Drawing.Point(691, 80);
            this.ctmCheckBoxPreferenceDisplayModePre.Name = "ctmCheckBoxPreferenceDisplayModePre";
            this.ctmCheckBoxPreferenceDisplayModePre.Size = new System.Drawing.Size(320, 14);
            this.ctmCheckBoxPreferenceDisplayModePre.TabIndex = 3;
            this.ctmCheckBoxPreferenceDisplayModePre.TabStop = false;
            this.ctmCheckBoxPreferenceDisplayModePre.Text = "E_STR_PREFERENCE_HIGHSPEED_PRELIMINARY";
            // 
            // ctmShadowLabelPreferenceReviewWindowBackground
            // 
            this.ctmShadowLabelPreferenceReviewWindowBackground.BackColor = System.Drawing.Color.Transparent;
            this.ctmShadowLabelPreferenceReviewWindowBackground.fAlignment = 0F;
            this.ctmShadowLabelPreferenceReviewWindowBackground.Font = new System.Drawing.Font("Verdana", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ctmShadowLabelPreferenceReviewWindowBackground.Location = new System.Drawing.Point(7, 328);
            this.ctmShadowLabelPreferenceReviewWindowBackground.Name = "ctmShadowLabelPreferenceReviewWindowBackground";
            this.ctmShadowLabelPreferenceReviewWindowBackground.Shadow = true;
            this.ctmShadowLabelPreferenceReviewWindowBackground.Size = new System.Drawing.Size(320, 14);
            this.ctmShadowLabelPreferenceReviewWindowBackground.TabIndex = 0;
            this.ctmShadowLabelPreferenceReviewWindowBackground.TabStop = false;
            this.ctmShadowLabelPreferenceReviewWindowBackground.Text = "E_STR_PREFERENCE_REVBGCOL_TITLE";
            this.ctmShadowLabelPreferenceReviewWindowBackground.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.ctmShadowLabelPreferenceReviewWindowBackground.TextColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.ctmShadowLabelPreferenceReviewWindowBackground.TextFont = new System.Drawing.Font("Verdana", 7F);
            // 
            // panelAdjustmentDialogPanel
            // 
            this.panelAdjustmentDialogPanel.BackgroundImage = global::LanveNor.Properties.Resources.preference_setting1;
            this.panelAdjustmentDialogPanel.Controls.Add(this.ctmCheckBoxUseGPU);
            this.panelAdjustmentDialogPanel.Controls.Add(this.ctmCheckBoxPreferenceSCPLinkage);
            this.panelAdjustmentDialogPanel.Controls.Add(this.ctmShadowLabelPreferenceSCPLinkeage);
            this.panelAdjustmentDialogPanel.Controls.Add(this.pictureBoxPreferenceReviewWindowBackground);
            this.panelAdjustmentDialogPanel.Controls.Add(this.ctmMultiSliderPreferenceReviewWindowBackground);
            this.panelAdjustmentDialogPanel.Controls.Add(this.ctmShadowLabelPreferenceReviewWindowBackgroundBlack);
            this.panelAdjustmentDialogPanel.Controls.Add(this.ctmShadowLabelPreferenceReviewWindowBackgroundWhite);
            this.panelAdjustmentDialogPanel.Controls.Add(this.ctmShadowLabelPreferenceReviewWindowBackground);
            this.panelAdjustmentDialogPanel.Controls.Add(this.ctmCheckBoxRichMemory);
            this.panelAdjustmentDialogPanel.Controls.Add(this.ctmCheckBoxX3IEdit);
            this.panelAdjustmentDialogPanel.Controls.Add(this.ctmCheckBoxBinning);
            this.panelAdjustmentDialogPanel.Controls.Add(this.ctmCheckBoxPreferenceDisplayModeFullRes);
            this.panelAdjustmentDialogPanel.Controls.Add(this.ctmCheckBoxMerrillFullRes);
            this.panelAdjustmentDialogPanel.Controls.Add(this.ctmCheckBoxPreferenceDisplayModePre);
            this.panelAdjustmentDialogPanel.Controls.Add(this.ctmCheckBoxPreferenceDisplayAllWarning);
            this.panelAdjustmentDialogPanel.Controls.Add(this.ctmShadowLabelPreferenceWorkingColorSpace);
            this.panelAdjustmentDialogPanel.Controls.Add(this.ctmShadowLabel1);
            this.panelAdjustmentDialogPanel.Controls.Add(this.ctmShadowLabelBinning);
            this.panelAdjustmentDialogPanel.Controls.Add(this.ctmShadowLabelPreferenceResetMode);
            this.panelAdjustmentDialogPanel.Controls.Add(this.ctmShadowLabelPreferenceDisplaySizeCharacterIcon);
            this.panelAdjustmentDialogPanel.Controls.Add(this.ctmShadowLabelPreferenceApplicableAdjustment);
            this.panelAdjustmentDialogPanel.Controls.Add(this.ctmShadowLabelPreferenceApplicableAdjustmentX3I);
            this.panelAdjustmentDialogPanel.Controls.Add(this.ctmShadowLabelCopyrightSave);
            this.panelAdjustmentDialogPanel.Controls.Add(this.ctmShadowLabelDefaultSaving);
            this.panelAdjustmentDialogPanel.Controls.Add(this.ctmGroupBoxResetMode);
            this.panelAdjustmentDialogPanel.Controls.Add(this.ctmShadowLabelPreferenceMovieApplication);
            this.panelAdjustmentDialogPanel.Controls.Add(this.ctmShadowLabelPreferenceX3IEdit);
            this.panelAdjustmentDialogPanel.Controls.Add(this.ctmGroupBoxDisplaySizeCharacterIcon);
            this.panelAdjustmentDialogPanel.Controls.Add(this.ctmGroupBoxApplicableAdjustment);
            this.panelAdjustmentDialogPanel.Controls.Add(this.ctmGroupBoxApplicableAdjustmentX3I);
            this.panelAdjustmentDialogPanel.Controls.Add(this.ctmGroupBoxWorkingColorSpace);
            this.panelAdjustmentDialogPanel.Controls.Add(this.ctmGroupBoxDefaultSaving);
            this.panelAdjustmentDialogPanel.Controls.Add(this.ctmShadowLabelPreferenceDisplaySettings);
            this.panelAdjustmentDialogPanel.Controls.Add(this.ctmGroupBoxMovieApplication);
            this.panelAdjustmentDialogPanel.Controls.Add(this.textBoxPreferenceMovieApplication);
            this.panelAdjustmentDialogPanel.Controls.Add(this.ctmCmnButtonPreferenceMovieApplication);
            this.panelAdjustmentDialogPanel.Controls.Add(this.ctmCheckBoxCopyrightSave);
            this.panelAdjustmentDialogPanel.Controls.Add(this.ctmCheckBoxPreferenceDisplaySplash);
            this.panelAdjustmentDialogPanel.Controls.Add(this.ctmComboBoxViewColor);
            this.panelAdjustmentDialogPanel.Controls.Add(this.ctmShadowLabelGPUName);
            this.panelAdjustmentDialogPanel.Controls.Add(this.ctmShadowLabelGPUVer);
            this.panelAdjustmentDialogPanel.Controls.Add(this.ctmShadowLabelGPUVram);
            this.panelAdjustmentDialogPanel.Controls.Add(this.ctmShadowLabelLensUpdate);
            this.panelAdjustmentDialogPanel.Controls.Add(this.ctmCheckBoxLensUpdate);
            this.panelAdjustmentDialogPanel.Controls.Add(this.ctmComboBoxPreliminary_HDD);
            this.panelAdjustmentDialogPanel.Controls.Add(this.ctmComboBoxPreliminary_PRI);
            this.panelAdjustmentDialogPanel.Controls.Add(this.ctmShadowLabelPreliminary_HDD);
            this.panelAdjustmentDialogPanel.Controls.Add(this.ctmShadowLabelPreliminary_PRI);
            this.panelAdjustmentDialogPanel.Controls.Add(this.ctmShadowLabelMerrill);
            this.panelAdjustmentDialogPanel.Controls.Add(this.ctmShadowLabel_HDD_MAX);
            this.panelAdjustmentDialogPanel.Controls.Add(this.ctmShadowLabel_HDD_NOW);
            this.panelAdjustmentDialogPanel.Controls.Add(this.ctmCheckBoxPreliminary_SELECT);
            this.panelAdjustmentDialogPanel.Location = new System.Drawing.Point(0, 0);
            this.panelAdjustmentDialogPanel.Name = "panelAdjustmentDialogPanel";
            this.panelAdjustmentDialogPanel.Size = new System.Drawing.Size(1002, 602);
            this.panelAdjustmentDialogPanel.TabIndex = 0;
            // 
            // ctmComboBoxViewColor
            //
            this.ctmComboBoxViewColor.AllLineDisp = true;
            this.ctmComboBoxViewColor.BackColor = System.Drawing.Color.Transparent;
            this.ctmComboBoxViewColor.CbPaletteParam = null;
            this.ctmComboBoxViewColor.CbPaletteParamBatch = null;
            this.ctmComboBoxViewColor.DropDownLines = 1;
            this.ctmComboBoxViewColor.eIconSize = LanveNor.Ui.Common.ECharIconSize.E_CHARICON_SIZE_NORMAL;
            this.ctmComboBoxViewColor.Font = new System.Drawing.Font("Verdana", 6.75F);
            this.ctmComboBoxViewColor.IconSizeFix = true;
            this.ctmComboBoxViewColor.Location = new System.Drawing.Point(705, 245);
            this.ctmComboBoxViewColor.Name = "ctmComboBoxViewColor";
            this.ctmComboBoxViewColor.SelectedIndex = -1;
            this.ctmComboBoxViewColor.SelectedItem = null;
            this.ctmComboBoxViewColor.SelectedText = "ctmShadowLabel1";
            this.ctmComboBoxViewColor.Size = new System.Drawing.Size(280, 23);
            this.ctmComboBoxViewColor.TabIndex = 64;

            // 
            // ctmComboBoxPreliminary_HDD
            // 
            this.ctmComboBoxPreliminary_HDD.BackColor = System.Drawing.Color.Transparent;
            this.ctmComboBoxPreliminary_HDD.CtmButtonLclickImage = global::LanveNor.Properties.Resources.Slider_Minus_Pal_click;
            this.ctmComboBoxPreliminary_HDD.CtmButtonLnonactive = global::LanveNor.Properties.Resources.Slider_Minus_Pal_NonActive;
            this.ctmComboBoxPreliminary_HDD.CtmButtonLrolloverImage = global::LanveNor.Properties.Resources.Slider_Minus_Pal_rollover;
            this.ctmComboBoxPreliminary_HDD.CtmButtonLstayImage = global::LanveNor.Properties.Resources.Slider_Minus_Pal_Stay;
            this.ctmComboBoxPreliminary_HDD.CtmButtonRclickImage = global::LanveNor.Properties.Resources.Slider_Plus_Pal_click;
            this.ctmComboBoxPreliminary_HDD.CtmButtonRnonactive = global::LanveNor.Properties.Resources.Slider_Plus_Pal_NonActive;
            this.ctmComboBoxPreliminary_HDD.CtmButtonRrolloverImage = global::LanveNor.Properties.Resources.Slider_Plus_Pal_rollover;
            this.ctmComboBoxPreliminary_HDD.CtmButtonRstayImage = global::LanveNor.Properties.Resources.Slider_Plus_Pal_Stay;
            this.ctmComboBoxPreliminary_HDD.CtmSliderBackimage = ((System.Drawing.Image)(resources.GetObject("ctmMultiSliderPreferenceReviewWindowBackground.CtmSliderBackimage")));
            this.ctmComboBoxPreliminary_HDD.Location = new System.Drawing.Point(705, 115);
            this.ctmComboBoxPreliminary_HDD.Size = new System.Drawing.Size(190, 19);
            this.ctmComboBoxPreliminary_HDD.SliderMax = 100;
            this.ctmComboBoxPreliminary_HDD.SliderMin = 10;
            this.ctmComboBoxPreliminary_HDD.SliderSideMargin = 0;
            this.ctmComboBoxPreliminary_HDD.SliderStep = 5;
            this.ctmComboBoxPreliminary_HDD.SliderValue = 10;
            this.ctmComboBoxPreliminary_HDD.TabIndex = 21;
            this.ctmComboBoxPreliminary_HDD.TabStop = false;
            // 
            // ctmShadowLabel_HDD_MAX
            // 
            this.ctmShadowLabel_HDD_MAX.BackColor = System.Drawing.Color.Transparent;
            this.ctmShadowLabel_HDD_MAX.fAlignment = 0F;
            this.ctmShadowLabel_HDD_MAX.Font = new System.Drawing.Font("Verdana", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ctmShadowLabel_HDD_MAX.Location = new System.Drawing.Point(940, 115);
            this.ctmShadowLabel_HDD_MAX.Name = "ctmShadowLabel_HDD_MAX";
            this.ctmShadowLabel_HDD_MAX.Shadow = true;
            this.ctmShadowLabel_HDD_MAX.Size = new System.Drawing.Size(100, 14);
            this.ctmShadowLabel_HDD_MAX.TabIndex = 0;
            this.ctmShadowLabel_HDD_MAX.TabStop = false;
            this.ctmShadowLabel_HDD_MAX.Text = "/ 100GB";
            this.ctmShadowLabel_HDD_MAX.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.ctmShadowLabel_HDD_MAX.TextColor = System.Drawing.Color.FromArgb(((int)(((byte)(120)))), ((int)(((byte)(120)))), ((int)(((byte)(120)))));
            this.ctmShadowLabel_HDD_MAX.TextFont = new System.Drawing.Font("Verdana", 7F);
            // 
            // ctmShadowLabel_HDD_NOW
            // 
            this.ctmShadowLabel_HDD_NOW.BackColor = System.Drawing.Color.Transparent;
            this.ctmShadowLabel_HDD_NOW.fAlignment = 0F;
            this.ctmShadowLabel_HDD_NOW.Font = new System.Drawing.Font("Verdana", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ctmShadowLabel_HDD_NOW.Location = new System.Drawing.Point(900, 115);
            this.ctmShadowLabel_HDD_NOW.Name = "ctmShadowLabel_HDD_MAX";
            this.ctmShadowLabel_HDD_NOW.Shadow = true;
            this.ctmShadowLabel_HDD_NOW.Size = new System.Drawing.Size(40, 14);
            this.ctmShadowLabel_HDD_NOW.TabIndex = 0;
            this.ctmShadowLabel_HDD_NOW.TabStop = false;
            this.ctmShadowLabel_HDD_NOW.Text = "10GB";
            this.ctmShadowLabel_HDD_NOW.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.ctmShadowLabel_HDD_NOW.TextColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.ctmShadowLabel_HDD_NOW.TextFont = new System.Drawing.Font("Verdana", 7F);

            //
            // ctmComboBoxPreliminary_PRI
            //
            this.ctmComboBoxPreliminary_PRI.AllLineDisp = true;
            this.ctmComboBoxPreliminary_PRI.BackColor = System.Drawing.Color.Transparent;
            this.ctmComboBoxPreliminary_PRI.CbPaletteParam = null;
            this.ctmComboBoxPreliminary_PRI.CbPaletteParamBatch = null;
            this.ctmComboBoxPreliminary_PRI.DropDownLines = 1;
            this.ctmComboBoxPreliminary_PRI.eIconSize = LanveNor.Ui.Common.ECharIconSize.E_CHARICON_SIZE_NORMAL;
            this.ctmComboBoxPreliminary_PRI.Font = new System.Drawing.Font("Verdana", 6.75F);
            this.ctmComboBoxPreliminary_PRI.IconSizeFix = true;
            this.ctmComboBoxPreliminary_PRI.Location = new System.Drawing.Point(705, 150);
            this.ctmComboBoxPreliminary_PRI.Name = "ctmComboBoxPreliminary_PRIs";
            this.ctmComboBoxPreliminary_PRI.SelectedIndex = -1;
            this.ctmComboBoxPreliminary_PRI.SelectedItem = null;
            this.ctmComboBoxPreliminary_PRI.SelectedText = "ctmShadowLabel1";
            this.ctmComboBoxPreliminary_PRI.Size = new System.Drawing.Size(280, 23);
            this.ctmComboBoxPreliminary_PRI.TabIndex = 64;
            // 
            // ctmShadowLabelPreliminary_HDD
            // 
            this.ctmShadowLabelPreliminary_HDD.BackColor = System.Drawing.Color.Transparent;
            this.ctmShadowLabelPreliminary_HDD.fAlignment = 0F;
            this.ctmShadowLabelPreliminary_HDD.Font = new System.Drawing.Font("Verdana", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ctmShadowLabelPreliminary_HDD.Location = new System.Drawing.Point(705, 95);
            this.ctmShadowLabelPreliminary_HDD.Name = "ctmShadowLabelPreliminary_HDD";
            this.ctmShadowLabelPreliminary_HDD.Shadow = true;
            this.ctmShadowLabelPreliminary_HDD.Size = new System.Drawing.Size(100, 14);
            this.ctmShadowLabelPreliminary_HDD.TabIndex = 0;
            this.ctmShadowLabelPreliminary_HDD.TabStop = false;
            this.ctmShadowLabelPreliminary_HDD.Text = "E_STR_PREFERENCE_PRELIMINARY_HDD";
            this.ctmShadowLabelPreliminary_HDD.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.ctmShadowLabelPreliminary_HDD.TextColor = System.Drawing.Color.FromArgb(((int)(((byte)(120)))), ((int)(((byte)(120)))), ((int)(((byte)(120)))));
            this.ctmShadowLabelPreliminary_HDD.TextFont = new System.Drawing.Font("Verdana", 7F);
            // 
            // ctmShadowLabelPreliminary_PRI
            // 
            this.ctmShadowLabelPreliminary_PRI.BackColor = System.Drawing.Color.Transparent;
            this.ctmShadowLabelPreliminary_PRI.fAlignment = 0F;
            this.ctmShadowLabelPreliminary_PRI.Font = new System.Drawing.Font("Verdana", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ctmShadowLabelPreliminary_PRI.Location = new System.Drawing.Point(705, 135);
            this.ctmShadowLabelPreliminary_PRI.Name = "ctmShadowLabelPreliminary_PRI";
            this.ctmShadowLabelPreliminary_PRI.Shadow = true;
            this.ctmShadowLabelPreliminary_PRI.Size = new System.Drawing.Size(100, 14);
            this.ctmShadowLabelPreliminary_PRI.TabIndex = 0;
            this.ctmShadowLabelPreliminary_PRI.TabStop = false;
            this.ctmShadowLabelPreliminary_PRI.Text = "E_STR_PREFERENCE_PRELIMINARY_PRIORITY";
            this.ctmShadowLabelPreliminary_PRI.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.ctmShadowLabelPreliminary_PRI.TextColor = System.Drawing.Color.FromArgb(((int)(((byte)(120)))), ((int)(((byte)(120)))), ((int)(((byte)(120)))));
            this.ctmShadowLabelPreliminary_PRI.TextFont = new System.Drawing.Font("Verdana", 7F);
            //
            // ctmCheckBoxPreliminary_SELECT
            //
            this.ctmCheckBoxPreliminary_SELECT.BackColor = System.Drawing.Color.Transparent;
            this.ctmCheckBoxPreliminary_SELECT.Checked = false;
            this.ctmCheckBoxPreliminary_SELECT.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.ctmCheckBoxPreliminary_SELECT.Image = ((System.Drawing.Image)(resources.GetObject("ctmCheckBoxPreferenceDisplayModeFullRes.Image")));
            this.ctmCheckBoxPreliminary_SELECT.Location = new System.Drawing.Point(705, 175);
            this.ctmCheckBoxPreliminary_SELECT.Name = "ctmCheckBoxPreliminary_SELECT";
            this.ctmCheckBoxPreliminary_SELECT.Size = new System.Drawing.Size(320, 14);
            this.ctmCheckBoxPreliminary_SELECT.TabIndex = 3;
            this.ctmCheckBoxPreliminary_SELECT.TabStop = false;
            this.ctmCheckBoxPreliminary_SELECT.Text = "E_STR_PREFERENCE_PRELIMINARY_SELECT";

            // 
            // ctmCheckBoxPreferenceSCPLinkage
            //
            this.ctmCheckBoxPreferenceSCPLinkage.BackColor = System.Drawing.Color.Transparent;
            this.ctmCheckBoxPreferenceSCPLinkage.Checked = false;
            this.ctmCheckBoxPreferenceSCPLinkage.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.ctmCheckBoxPreferenceSCPLinkage.Image = ((System.Drawing.Image)(resources.GetObject("ctmCheckBoxPreferenceSCPLinkage.Image")));
            this.ctmCheckBoxPreferenceSCPLinkage.Location = new System.Drawing.Point(17, 190);
            this.ctmCheckBoxPreferenceSCPLinkage.Name = "ctmCheckBoxPreferenceSCPLinkage";
            this.ctmCheckBoxPreferenceSCPLinkage.Size = new System.Drawing.Size(250, 14);
            this.ctmCheckBoxPreferenceSCPLinkage.TabIndex = 58;
            this.ctmCheckBoxPreferenceSCPLinkage.TabStop = false;
            this.ctmCheckBoxPreferenceSCPLinkage.Text = "E_STR_PREFERENCE_SCP_REVIEW_OPEN";

            //
            // ctmShadowLabelPreferenceSCPLinkeage
            //
            this.ctmShadowLabelPreferenceSCPLinkeage.BackColor = System.Drawing.Color.Transparent;
            this.ctmShadowLabelPreferenceSCPLinkeage.fAlignment = 0F;
            this.ctmShadowLabelPreferenceSCPLinkeage.Font = new System.Drawing.Font("Verdana", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ctmShadowLabelPreferenceSCPLinkeage.Location = new System.Drawing.Point(7, 155);
            this.ctmShadowLabelPreferenceSCPLinkeage.Name = "ctmShadowLabelPreferenceSCPLinkeage";
            this.ctmShadowLabelPreferenceSCPLinkeage.Shadow = true;
            this.ctmShadowLabelPreferenceSCPLinkeage.Size = new System.Drawing.Size(320, 14);
            this.ctmShadowLabelPreferenceSCPLinkeage.TabIndex = 57;
            this.ctmShadowLabelPreferenceSCPLinkeage.TabStop = false;
            this.ctmShadowLabelPreferenceSCPLinkeage.Text = "E_STR_PREFERENCE_SCP_SETTING";
            this.ctmShadowLabelPreferenceSCPLinkeage.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.ctmShadowLabelPreferenceSCPLinkeage.TextColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.ctmShadowLabelPreferenceSCPLinkeage.TextFont = new System.Drawing.Font("Verdana", 7F);

            //
            // pictureBoxPreferenceReviewWindowBackground
            //
            this.pictureBoxPreferenceReviewWindowBackground.BackColor = System.Drawing.Color.Black;
            this.pictureBoxPreferenceReviewWindowBackground.Location = new System.Drawing.Point(52, 359);
            this.pictureBoxPreferenceReviewWindowBackground.Name = "pictureBoxPreferenceReviewWindowBackground";
            this.pictureBoxPreferenceReviewWindowBackground.Size = new System.Drawing.Size(104, 25);
            this.pictureBoxPreferenceReviewWindowBackground.TabIndex = 48;
            this.pictureBoxPreferenceReviewWindowBackground.TabStop = false;
            // 
            // ctmMultiSliderPreferenceReviewWindowBackground
            // 
            this.ctmMultiSliderPreferenceReviewWindowBackground.BackColor = System.Drawing.Color.Transparent;
            this.ctmMultiSliderPreferenceReviewWindowBackground.CtmButtonLclickImage = global::LanveNor.Properties.Resources.Slider_Minus_Pal_click;
            this.ctmMultiSliderPreferenceReviewWindowBackground.CtmButtonLnonactive = global::LanveNor.Properties.Resources.Slider_Minus_Pal_NonActive;
            this.ctmMultiSliderPreferenceReviewWindowBackground.CtmButtonLrolloverImage = global::LanveNor.Properties.Resources.Slider_Minus_Pal_rollover;
            this.ctmMultiSliderPreferenceReviewWindowBackground.CtmButtonLstayImage = global::LanveNor.Properties.Resources.Slider_Minus_Pal_Stay;
            this.ctmMultiSliderPreferenceReviewWindowBackground.CtmButtonRclickImage = global::LanveNor.Properties.Resources.Slider_Plus_Pal_click;
            this.ctmMultiSliderPreferenceReviewWindowBackground.CtmButtonRnonactive = global::LanveNor.Properties.Resources.Slider_Plus_Pal_NonActive;
            this.ctmMultiSliderPreferenceReviewWindowBackground.CtmButtonRrolloverImage = global::LanveNor.Properties.Resources.Slider_Plus_Pal_rollover;
            this.ctmMultiSliderPreferenceReviewWindowBackground.CtmButtonRstayImage = global::LanveNor.Properties.Resources.Slider_Plus_Pal_Stay;
            this.ctmMultiSliderPreferenceReviewWindowBackground.CtmSliderBackimage = ((System.Drawing.Image)(resources.GetObject("ctmMultiSliderPreferenceReviewWindowBackground.CtmSliderBackimage")));
            this.ctmMultiSliderPreferenceReviewWindowBackground.Location = new System.Drawing.Point(9, 385);
            this.ctmMultiSliderPreferenceReviewWindowBackground.Name = "ctmMultiSliderPreferenceReviewWindowBackground";
            this.ctmMultiSliderPreferenceReviewWindowBackground.Size = new System.Drawing.Size(190, 19);
            this.ctmMultiSliderPreferenceReviewWindowBackground.SliderMax = 50;
            this.ctmMultiSliderPreferenceReviewWindowBackground.SliderMin = 0;
            this.ctmMultiSliderPreferenceReviewWindowBackground.SliderSideMargin = 0;
            this.ctmMultiSliderPreferenceReviewWindowBackground.SliderStep = 1;
            this.ctmMultiSliderPreferenceReviewWindowBackground.SliderValue = 0;
            this.ctmMultiSliderPreferenceReviewWindowBackground.TabIndex = 21;
            this.ctmMultiSliderPreferenceReviewWindowBackground.TabStop = false;
            // 
            // ctmShadowLabelPreferenceReviewWindowBackgroundBlack
            //
            this.ctmShadowLabelPreferenceReviewWindowBackgroundBlack.BackColor = System.Drawing.Color.Transparent;
            this.ctmShadowLabelPreferenceReviewWindowBackgroundBlack.fAlignment = 0F;
            this.ctmShadowLabelPreferenceReviewWindowBackgroundBlack.Font = new System.Drawing.Font("Verdana", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ctmShadowLabelPreferenceReviewWindowBackgroundBlack.Location = new System.Drawing.Point(7, 410);
            this.ctmShadowLabelPreferenceReviewWindowBackgroundBlack.Name = "ctmShadowLabelPreferenceReviewWindowBackgroundBlack";
            this.ctmShadowLabelPreferenceReviewWindowBackgroundBlack.Shadow = true;
            this.ctmShadowLabelPreferenceReviewWindowBackgroundBlack.Size = new System.Drawing.Size(40, 14);
            this.ctmShadowLabelPreferenceReviewWindowBackgroundBlack.TabIndex = 0;
            this.ctmShadowLabelPreferenceReviewWindowBackgroundBlack.TabStop = false;
            this.ctmShadowLabelPreferenceReviewWindowBackgroundBlack.Text = "E_STR_PREFERENCE_SLIDER_BLACK";
            this.ctmShadowLabelPreferenceReviewWindowBackgroundBlack.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.ctmShadowLabelPreferenceReviewWindowBackgroundBlack.TextColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.ctmShadowLabelPreferenceReviewWindowBackgroundBlack.TextFont = new System.Drawing.Font("Verdana", 7F);
            // 
            // ctmShadowLabelPreferenceReviewWindowBackgroundWhite
            // 
            this.ctmShadowLabelPreferenceReviewWindowBackgroundWhite.BackColor = System.Drawing.Color.Transparent;
            this.ctmShadowLabelPreferenceReviewWindowBackgroundWhite.fAlignment = 0F;
            this.ctmShadowLabelPreferenceReviewWindowBackgroundWhite.Font = new System.Drawing.Font("Verdana", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ctmShadowLabelPreferenceReviewWindowBackgroundWhite.Location = new System.Drawing.Point(190, 410);
            this.ctmShadowLabelPreferenceReviewWindowBackgroundWhite.Name = "ctmShadowLabelPreferenceReviewWindowBackgroundWhite";
            this.ctmShadowLabelPreferenceReviewWindowBackgroundWhite.Shadow = true;
            this.ctmShadowLabelPreferenceReviewWindowBackgroundWhite.Size = new System.Drawing.Size(40, 14);
            this.ctmShadowLabelPreferenceReviewWindowBackgroundWhite.TabIndex = 0;
            this.ctmShadowLabelPreferenceReviewWindowBackgroundWhite.TabStop = false;
            this.ctmShadowLabelPreferenceReviewWindowBackgroundWhite.Text = "E_STR_PREFERENCE_SLIDER_WHITE";
            this.ctmShadowLabelPreferenceReviewWindowBackgroundWhite.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.ctmShadowLabelPreferenceReviewWindowBackgroundWhite.TextColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.ctmShadowLabelPreferenceReviewWindowBackgroundWhite.TextFont = new System.Drawing.Font("Verdana", 7F);
            // 
            // ctmCheckBoxRichMemory
            //
            this.ctmCheckBoxRichMemory.BackColor = System.Drawing.Color.Transparent;
            this.ctmCheckBoxRichMemory.Checked = false;
            this.ctmCheckBoxRichMemory.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.ctmCheckBoxRichMemory.Image = ((System.Drawing.Image)(resources.GetObject("ctmCheckBoxRichMemory.Image")));
            this.ctmCheckBoxRichMemory.Location = new System.Drawing.Point(691, 39);
            this.ctmCheckBoxRichMemory.Name = "ctmCheckBoxRichMemory";
            this.ctmCheckBoxRichMemory.Size = new System.Drawing.Size(320, 14);
            this.ctmCheckBoxRichMemory.TabIndex = 3;
            this.ctmCheckBoxRichMemory.TabStop = false;
            this.ctmCheckBoxRichMemory.Text = "E_STR_PREFERENCE_HIGHSPEED_EXTRAMEMORY";

            //
            // ctmCheckBoxX3IEdit
            //
            this.ctmCheckBoxX3IEdit.BackColor = System.Drawing.Color.Transparent;
            this.ctmCheckBoxX3IEdit.Checked = false;
            this.ctmCheckBoxX3IEdit.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.ctmCheckBoxX3IEdit.Image = ((System.Drawing.Image)(resources.GetObject("ctmCheckBoxX3IEdit.Image")));
            this.ctmCheckBoxX3IEdit.Location = new System.Drawing.Point(17, 122);
            this.ctmCheckBoxX3IEdit.Name = "ctmCheckBoxX3IEdit";
            this.ctmCheckBoxX3IEdit.Size = new System.Drawing.Size(320, 14);
            this.ctmCheckBoxX3IEdit.TabStop = false;
            this.ctmCheckBoxX3IEdit.Text = "E_STR_PREFERENCE_ALWAYS_OPEN_X3I_EDIT";
            //
            // ctmCheckBoxBinning
            //
            this.ctmCheckBoxBinning.BackColor = System.Drawing.Color.Transparent;
            this.ctmCheckBoxBinning.Checked = false;
            this.ctmCheckBoxBinning.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.ctmCheckBoxBinning.Image = ((System.Drawing.Image)(resources.GetObject("ctmCheckBoxBinning.Image")));
            this.ctmCheckBoxBinning.Location = new System.Drawing.Point(690, 315);
            this.ctmCheckBoxBinning.Name = "ctmCheckBoxBinning";
            this.ctmCheckBoxBinning.Size = new System.Drawing.Size(320, 14);
            this.ctmCheckBoxBinning.TabStop = false;
            this.ctmCheckBoxBinning.Text = "E_STR_PREFERENCE_BINNING_SETTING_ENABLE";
            //
            // ctmCheckBoxLensUpdate
            //
            this.ctmCheckBoxLensUpdate.BackColor = System.Drawing.Color.Transparent;
            this.ctmCheckBoxLensUpdate.Checked = false;
            this.ctmCheckBoxLensUpdate.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.ctmCheckBoxLensUpdate.Image = ((System.Drawing.Image)(resources.GetObject("ctmCheckBoxBinning.Image")));
            this.ctmCheckBoxLensUpdate.Location = new System.Drawing.Point(17, 469);
            this.ctmCheckBoxLensUpdate.Name = "ctmCheckBoxLensUpdate";
            this.ctmCheckBoxLensUpdate.Size = new System.Drawing.Size(320, 14);
            this.ctmCheckBoxLensUpdate.TabStop = false;
            this.ctmCheckBoxLensUpdate.Text = "E_STR_PREFERENCE_LENSDATA_UPDATE_AUTO_ENABLE";
            //
            // ctmShadowLabel1
            //
            this.ctmShadowLabel1.BackColor = System.Drawing.Color.Transparent;
            this.ctmShadowLabel1.fAlignment = 0F;
            this.ctmShadowLabel1.Font = new System.Drawing.Font("Verdana", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ctmShadowLabel1.Location = new System.Drawing.Point(682, 5);
            this.ctmShadowLabel1.Name = "ctmShadowLabel1";
            this.ctmShadowLabel1.Shadow = true;
            this.ctmShadowLabel1.Size = new System.Drawing.Size(320, 14);
            this.ctmShadowLabel1.TabIndex = 0;
            this.ctmShadowLabel1.TabStop = false;
            this.ctmShadowLabel1.Text = "E_STR_PREFERENCE_HIGHSPEED_MODE";
            this.ctmShadowLabel1.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.ctmShadowLabel1.TextColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.ctmShadowLabel1.TextFont = new System.Drawing.Font("Verdana", 7F);
            //
            // ctmShadowLabelBinning
            //
            this.ctmShadowLabelBinning.BackColor = System.Drawing.Color.Transparent;
            this.ctmShadowLabelBinning.fAlignment = 0F;
            this.ctmShadowLabelBinning.Font = new System.Drawing.Font("Verdana", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ctmShadowLabelBinning.Location = new System.Drawing.Point(678, 285);
            this.ctmShadowLabelBinning.Name = "ctmShadowLabelBinning";
            this.ctmShadowLabelBinning.Shadow = true;
            this.ctmShadowLabelBinning.Size = new System.Drawing.Size(320, 14);
            this.ctmShadowLabelBinning.TabIndex = 0;
            this.ctmShadowLabelBinning.TabStop = false;
            this.ctmShadowLabelBinning.Text = "E_STR_PREFERENCE_BINNING_SETTING_TITLE";
            this.ctmShadowLabelBinning.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.ctmShadowLabelBinning.TextColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.ctmShadowLabelBinning.TextFont = new System.Drawing.Font("Verdana", 7F);
            //
            // ctmShadowLabelLensUpdate
            //
            this.ctmShadowLabelLensUpdate.BackColor = System.Drawing.Color.Transparent;
            this.ctmShadowLabelLensUpdate.fAlignment = 0F;
            this.ctmShadowLabelLensUpdate.Font = new System.Drawing.Font("Verdana", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ctmShadowLabelLensUpdate.Location = new System.Drawing.Point(7, 438);
            this.ctmShadowLabelLensUpdate.Name = "ctmShadowLabelLensUpdate";
            this.ctmShadowLabelLensUpdate.Shadow = true;
            this.ctmShadowLabelLensUpdate.Size = new System.Drawing.Size(320, 14);
            this.ctmShadowLabelLensUpdate.TabIndex = 0;
            this.ctmShadowLabelLensUpdate.TabStop = false;
            this.ctmShadowLabelLensUpdate.Text = "E_STR_PREFERENCE_LENSDATA_UPDATE_TITLE";
            this.ctmShadowLabelLensUpdate.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.ctmShadowLabelLensUpdate.TextColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.ctmShadowLabelLensUpdate.TextFont = new System.Drawing.Font("Verdana", 7F);

            //
            // ctmShadowLabelCopyrightSave
            //
            this.ctmShadowLabelCopyrightSave.BackColor = System.Drawing.Color.Transparent;
            this.ctmShadowLabelCopyrightSave.fAlignment = 0F;
            this.ctmShadowLabelCopyrightSave.Font = new System.Drawing.Font("Verdana", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ctmShadowLabelCopyrightSave.Location = new System.Drawing.Point(7, 500);
            this.ctmShadowLabelCopyrightSave.Name = "ctmShadowLabelCopyrightSave";
            this.ctmShadowLabelCopyrightSave.Shadow = true;
            this.ctmShadowLabelCopyrightSave.Size = new System.Drawing.Size(320, 14);
            this.ctmShadowLabelCopyrightSave.TabIndex = 0;
            this.ctmShadowLabelCopyrightSave.TabStop = false;
            this.ctmShadowLabelCopyrightSave.Text = "E_STR_PREFERENCE_COPYRIGHT_INFO";
            this.ctmShadowLabelCopyrightSave.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.ctmShadowLabelCopyrightSave.TextColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.ctmShadowLabelCopyrightSave.TextFont = new System.Drawing.Font("Verdana", 7F);
            //
            // ctmCheckBoxCopyrightSave
            //
            this.ctmCheckBoxCopyrightSave.BackColor = System.Drawing.Color.Transparent;
            this.ctmCheckBoxCopyrightSave.Checked = false;
            this.ctmCheckBoxCopyrightSave.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.ctmCheckBoxCopyrightSave.Image = ((System.Drawing.Image)(resources.GetObject("ctmCheckBoxCopyrightSave.Image")));
            this.ctmCheckBoxCopyrightSave.Location = new System.Drawing.Point(17, 530);
            this.ctmCheckBoxCopyrightSave.Name = "ctmCheckBoxCopyrightSave";
            this.ctmCheckBoxCopyrightSave.Size = new System.Drawing.Size(320, 14);
            this.ctmCheckBoxCopyrightSave.TabIndex = 24;
            this.ctmCheckBoxCopyrightSave.TabStop = false;
            this.ctmCheckBoxCopyrightSave.Text = "E_STR_PREFERENCE_COPYRIGHT_REMOVE";
            //
            // ctmCheckBoxUseGPU
            //
            this.ctmCheckBoxUseGPU.BackColor = System.Drawing.Color.Transparent;
            this.ctmCheckBoxUseGPU.Checked = false;
            this.ctmCheckBoxUseGPU.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.ctmCheckBoxUseGPU.Image = ((System.Drawing.Image)(resources.GetObject("ctmCheckBoxUseGPU.Image")));
            this.ctmCheckBoxUseGPU.Location = new System.Drawing.Point(691, 212);
            this.ctmCheckBoxUseGPU.Name = "ctmCheckBoxUseGPU";
            this.ctmCheckBoxUseGPU.Size = new System.Drawing.Size(320, 14);
            this.ctmCheckBoxUseGPU.TabIndex = 59;
            this.ctmCheckBoxUseGPU.TabStop = false;
            this.ctmCheckBoxUseGPU.Text = "E_STR_PREFERENCE_HIGHSPEED_ENABLE_GPU";

            //
            // ctmShadowLabelGPUName
            //
            this.ctmShadowLabelGPUName.BackColor = System.Drawing.Color.Transparent;
            this.ctmShadowLabelGPUName.fAlignment = 0F;
            this.ctmShadowLabelGPUName.Font = new System.Drawing.Font("Verdana", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ctmShadowLabelGPUName.Location = new System.Drawing.Point(710, 230);
            this.ctmShadowLabelGPUName.Name = "ctmShadowLabelGPUName";
            this.ctmShadowLabelGPUName.Shadow = true;
            this.ctmShadowLabelGPUName.Size = new System.Drawing.Size(100, 14);
            this.ctmShadowLabelGPUName.TabIndex = 0;
            this.ctmShadowLabelGPUName.TabStop = false;
            this.ctmShadowLabelGPUName.Text = "GPU";
            this.ctmShadowLabelGPUName.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.ctmShadowLabelGPUName.TextColor = System.Drawing.Color.FromArgb(((int)(((byte)(120)))), ((int)(((byte)(120)))), ((int)(((byte)(120)))));
            this.ctmShadowLabelGPUName.TextFont = new System.Drawing.Font("Verdana", 7F);
            //
            // ctmShadowLabelGPUVer
            //
            this.ctmShadowLabelGPUVer.BackColor = System.Drawing.Color.Transparent;
            this.ctmShadowLabelGPUVer.fAlignment = 0F;
            this.ctmShadowLabelGPUVer.Font = new System.Drawing.Font("Verdana", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ctmShadowLabelGPUVer.Location = new System.Drawing.Point(830, 230);
            this.ctmShadowLabelGPUVer.Name = "ctmShadowLabelGPUVer";
            this.ctmShadowLabelGPUVer.Shadow = true;
            this.ctmShadowLabelGPUVer.Size = new System.Drawing.Size(65, 14);
            this.ctmShadowLabelGPUVer.TabIndex = 0;
            this.ctmShadowLabelGPUVer.TabStop = false;
            this.ctmShadowLabelGPUVer.Text = "Driver Ver.";
            this.ctmShadowLabelGPUVer.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.ctmShadowLabelGPUVer.TextColor = System.Drawing.Color.FromArgb(((int)(((byte)(120)))), ((int)(((byte)(120)))), ((int)(((byte)(120)))));
            this.ctmShadowLabelGPUVer.TextFont = new System.Drawing.Font("Verdana", 7F);
            //
            // ctmShadowLabelGPUVram
            //
            this.ctmShadowLabelGPUVram.BackColor = System.Drawing.Color.Transparent;
            this.ctmShadowLabelGPUVram.fAlignment = 0F;
            this.ctmShadowLabelGPUVram.Font = new System.Drawing.Font("Verdana", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ctmShadowLabelGPUVram.Location = new System.Drawing.Point(900, 230);
            this.ctmShadowLabelGPUVram.Name = "ctmShadowLabelGPUVram";
            this.ctmShadowLabelGPUVram.Shadow = true;
            this.ctmShadowLabelGPUVram.Size = new System.Drawing.Size(100, 14);
            this.ctmShadowLabelGPUVram.TabIndex = 0;
            this.ctmShadowLabelGPUVram.TabStop = false;
            this.ctmShadowLabelGPUVram.Text = "VRAM(MB)";
            this.ctmShadowLabelGPUVram.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.ctmShadowLabelGPUVram.TextColor = System.Drawing.Color.FromArgb(((int)(((byte)(120)))), ((int)(((byte)(120)))), ((int)(((byte)(120)))));
            this.ctmShadowLabelGPUVram.TextFont = new System.Drawing.Font("Verdana", 7F);
            // 
            // PreferenceDialog
            // 
            this.AcceptButton = this.ctmCmnButtonPreferenceOK;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(44)))), ((int)(((byte)(44)))), ((int)(((byte)(44)))));
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.ClientSize = new System.Drawing.Size(1002, 602);
            this.Controls.Add(this.ctmCmnButtonPreferenceCancel);
            this.Controls.Add(this.ctmCmnButtonPreferenceOK);
            this.Controls.Add(this.panelAdjustmentDialogPanel);
            this.Font = new System.Drawing.Font("Verdana", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Name = "PreferenceDialog";
            this.Text = "E_STR_PREFERENCE_TITLE";
            this.Load += new System.EventHandler(this.PreferenceDialog_Load);
            this.ctmGroupBoxMovieApplication.ResumeLayout(false);
            this.ctmGroupBoxDefaultSaving.ResumeLayout(false);
            this.ctmGroupBoxWorkingColorSpace.ResumeLayout(false);
            this.ctmGroupBoxApplicableAdjustment.ResumeLayout(false);
            this.ctmGroupBoxApplicableAdjustmentX3I.ResumeLayout(false);
            this.ctmGroupBoxDisplaySizeCharacterIcon.ResumeLayout(false);
            this.ctmGroupBoxResetMode.ResumeLayout(false);
            this.panelAdjustmentDialogPanel.ResumeLayout(false);
            this.panelAdjustmentDialogPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxPreferenceReviewWindowBackground)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
