/*
 * A composite WinForms control: a three-way filter mode selector (left, center and right radio
 * buttons on a bar image with caption icons), a settings combo box, a save button and an SPPA
 * section selector, restyled for three icon sizes and for the current file type. imageSizeChange
 * lays out the bar and combo box for one size. The Extension setter swaps the caption and
 * save-button images, rebuilds the tooltip and repaints. One shared Click handler turns
 * radio-button clicks into AdjustModeChanged events, and section changes from the SPPA selector
 * are relayed through ChangeSelectedSection. The uiFileVer setter decides whether the SPPA
 * selector is shown.
 */
namespace LanveNor.Ui.Control
{
    using LanveNor.Ui.Common;
    using LanveNor.Ui.UiParts;
    using LanveNor.Properties;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// Several fields are read by more than one method, so the order of calls matters.
    /// changeX3FLabelImage picks images by cmbSetting.eIconSize, which imageSizeChange sets, so
    /// setting Extension after imageSizeChange uses the images for the size just applied. The
    /// uiFileVer setter reads m_Extension, so it should be set after Extension.
    /// </summary>
    public class ctmRvToolctrlMidS : UserControl
    {
        /// <summary>
        /// Starts as FOVb, so until Extension is assigned every file-type test here takes the FOVb
        /// group branch: the X3F caption images and the X3F tooltip key.
        /// </summary>
        private LanveNor.Manager.FileIOManager.EmFileType m_Extension = LanveNor.Manager.FileIOManager.EmFileType.FOVb;

        /// <summary>
        /// Holds the size only; it is applied when the constructor or a caller passes it to
        /// imageSizeChange.
        /// </summary>
        private ECharIconSize m_eIconSize;

        /// <summary>
        /// The _S, _M and _L image sets serve the normal, mid and large sizes. The three X3F fields
        /// are overwritten by changeX3FLabelImage with the FOVb, FOVi or DNG caption for that size,
        /// so later reads get the caption for the current file type.
        /// </summary>
        private System.Drawing.Image m_ImgX3F_S = Resources.X3F_Str;
        private System.Drawing.Image m_ImgJPEG_S = Resources.JPEG_Str;
        private System.Drawing.Image m_ImgTIFF_S = Resources.TIFF_Str;
        private System.Drawing.Image m_ImgAuto_S = Resources.Auto_Str1;
        private System.Drawing.Image m_ImgCstm_S = Resources.Cstm_Str1;

        private System.Drawing.Image m_ImgX3F_M = Resources.X125_X3F_Str;
        private System.Drawing.Image m_ImgJPEG_M = Resources.x125_JPEG_Str;
        private System.Drawing.Image m_ImgTIFF_M = Resources.x125_TIFF_Str;
        private System.Drawing.Image m_ImgAuto_M = Resources.X125_Auto_Str;
        private System.Drawing.Image m_ImgCstm_M = Resources.X125_Cstm_Str;

        private System.Drawing.Image m_ImgX3F_L = Resources.X150_X3F_Str;
        private System.Drawing.Image m_ImgJPEG_L = Resources.x150_JPEG_Str;
        private ToolTip ToolTip1;
        private System.Drawing.Image m_ImgTIFF_L = Resources.x150_TIFF_Str;
        private System.Drawing.Image m_ImgAuto_L = Resources.X150_Auto_Str;
        private System.Drawing.Image m_ImgCstm_L = Resources.X150_Cstm_Str;

        /// <summary>
        /// Copied into cmbSetting.IconSizeFix only by the mid and large branches of
        /// imageSizeChange. The normal branch ignores it and uses true in palette mode and false
        /// otherwise.
        /// </summary>
        private bool m_IconSizeFix = true;
        private System.ComponentModel.IContainer components;
        public CtmRadioButton rdButtonRight;
        public CtmRadioButton rdButtonCenter;
        public CtmGroupBox ctmGroupBox1;
        public CtmRadioButton rdButtonLeft;
        public CtmComboBox cmbSetting;
        public GeneralPurposeControl iconAuto;
        public GeneralPurposeControl iconCustom;
        public GeneralPurposeControl iconX3F;
        public CtmButtonRepair btnPltSave;
        public CtmSppaSelectorV ctmSppaSelector;
        private uint m_uiFileVer;

        /// <summary>
        /// Read by the normal-size branch of imageSizeChange, which places the combo under the save
        /// button, and by changeX3FLabelImage, which moves and resizes the whole control.
        /// </summary>
        private bool m_bPaletteMode;

        /// <summary>
        /// Stores the flag only; it takes effect on the next imageSizeChange call with the mid or
        /// large size.
        /// </summary>
        public bool IconSizeFix
        {
            get
            {
                return m_IconSizeFix;
            }
            set
            {
                m_IconSizeFix = value;
            }
        }

        /// <summary>
        /// Setting this neither lays out nor redraws; pass the value to imageSizeChange to apply
        /// it.
        /// </summary>
        public ECharIconSize eIconSize
        {
            get
            {
                return m_eIconSize;
            }
            set
            {
                m_eIconSize = value;
            }
        }

        /// <summary>
        /// Stores the flag only; it takes effect on the next imageSizeChange or Extension
        /// assignment.
        /// </summary>
        public bool bPaletteMode
        {
            get
            {
                return m_bPaletteMode;
            }
            set
            {
                m_bPaletteMode = value;
            }
        }

        /// <summary>
        /// Besides storing the version, it decides SPPA selector visibility from the version and
        /// the file type current at the time of the call. For example, 0x3FFFF with FOVb hides the
        /// selector, while the same version with DNG or FOVi, or any version of at least 0x40000,
        /// shows it. Changing Extension later does not recompute this.
        /// </summary>
        public uint uiFileVer
        {
            get { return m_uiFileVer; }
            set
            {
                m_uiFileVer = value;
                if (0x40000 <= value ||
                    m_Extension == LanveNor.Manager.FileIOManager.EmFileType.DNG ||
                    m_Extension == LanveNor.Manager.FileIOManager.EmFileType.FOVi ||
                    m_Extension == LanveNor.Manager.FileIOManager.EmFileType.DNG
                    )
                {
                    this.ctmSppaSelector.Visible = true;
                }
                else
                {
                    this.ctmSppaSelector.Visible = false;
                }
            }
        }

        /// <summary>
        /// Raised only from the shared radio-button Click handler; the FilterMode setter changes
        /// the checked state without raising it itself.
        /// </summary>
        public event AdjustModeEventHandler AdjustModeChanged;

        public ctmRvToolctrlMidS()
        {
            // Builds the child controls first, because the handler hookups and imageSizeChange
            // below dereference them.
            this.InitializeComponent();       
            // All three buttons share one handler, which tells them apart by comparing control
            // names.
            rdButtonLeft.Click += new EventHandler(this.rdButtonCenter_Click);
            rdButtonCenter.Click += new EventHandler(this.rdButtonCenter_Click);
            rdButtonRight.Click += new EventHandler(this.rdButtonCenter_Click);

            if (bPaletteMode)
            {
                eIconSize = ECharIconSize.E_CHARICON_SIZE_NORMAL;
            }
            // Lays out the controls for the stored size at construction time; later size changes
            // need another imageSizeChange call.
            this.imageSizeChange(eIconSize);
        }

        protected override void OnLoad(System.EventArgs e)
        {
            base.OnLoad(e);
            // Builds the tooltip once the control has loaded; each later Extension assignment
            // rebuilds it again.
            setToolTip();
        }

        /// <summary>
        /// Any earlier ToolTip is cleared and disposed before a new one is made, so repeated calls
        /// from the Extension setter do not stack tooltips. The save button gets a text key chosen
        /// by file type: FOVb, DNG and FOVi use STRING_PLT_SAVE_X3F, and every other type uses
        /// STRING_PLT_SAVE_FILE. ToString yields the enum member's name, which Utility.getStringTxt
        /// turns into display text and a colour.
        /// </summary>
        private void setToolTip()
        {
            if (ToolTip1 != null)
            {
                ToolTip1.RemoveAll();
                ToolTip1.Dispose();
                ToolTip1 = null;
            }

            if (m_Extension == LanveNor.Manager.FileIOManager.EmFileType.FOVb ||
                m_Extension == LanveNor.Manager.FileIOManager.EmFileType.DNG ||
                m_Extension == LanveNor.Manager.FileIOManager.EmFileType.DNG
                )
            {
                btnPltSave.ToolTipText = LanveNor.Common.StringTextEnums.STRING_PLT_SAVE_X3F.ToString();
            }
            else if (m_Extension == LanveNor.Manager.FileIOManager.EmFileType.FOVi)
            {
                btnPltSave.ToolTipText = LanveNor.Common.StringTextEnums.STRING_PLT_SAVE_X3F.ToString();
            }
            else
            {
                btnPltSave.ToolTipText = LanveNor.Common.StringTextEnums.STRING_PLT_SAVE_FILE.ToString();
            }

            ToolTip1 = new ToolTip();
            //表示するまでの間隔を1000ミリ秒にする
            ToolTip1.InitialDelay = 1000;
            //ToolTipが表示されている時に、ほかのToolTipを表示するまでの時間
            ToolTip1.ReshowDelay = 1000;
            //ToolTipを表示する時間
            ToolTip1.AutoPopDelay = 10000;
            //フォームがアクティブでないときはToolTipを表示しない
            ToolTip1.ShowAlways = false;

            // Only direct children are scanned, so controls nested inside ctmGroupBox1 get no
            // tooltip. Buttons with a null or empty key are skipped. The ToolTip has a single
            // ForeColor, so the colour of the last matching button wins.
            for (int i = 0; i < this.Controls.Count; i++)
            {
                if (this.Controls[i] is CtmButtonRepair &&
                    ((CtmButtonRepair)this.Controls[i]).ToolTipText != null &&
                    "" != ((CtmButtonRepair)this.Controls[i]).ToolTipText
                    )
                {
                    var data = Ui.Utilities.Utility.getStringTxt(((CtmButtonRepair)this.Controls[i]).ToolTipText);
                    ToolTip1.SetToolTip(((CtmButtonRepair)this.Controls[i]), data.Text);
                    ToolTip1.ForeColor = data.StringColor;
                }
            }
        }

        /// <summary>
        /// 選択中のSPPA調整セクションのグループ
        /// </summary>
        public LanveNor.Common.E_SPPA_SELECT_GROUP eSelectedSection
        {
            // Passes straight through to the SPPA selector; setting it here does not raise
            // ChangeSelectedSection from this control.
            get { return this.ctmSppaSelector.eSelectedGroup; }
            set { this.ctmSppaSelector.eSelectedGroup = value; }
        }

        public event ChangeSelectedSectionHandler ChangeSelectedSection;

        /// <summary>
        /// Relays the selector's section change to this control's subscribers, and does nothing
        /// when there are none.
        /// </summary>
        private void ctmSppaSelector_ChangeSelectedSection(LanveNor.Common.E_SPPA_SELECT_GROUP eSelectedSection)
        {
            if (this.ChangeSelectedSection != null)
            {
                this.ChangeSelectedSection(eSelectedSection);
            }
        }

        /// <summary>
        /// Mid uses the X125 resources and a 9-point combo font; large uses the X150 resources and
        /// a 10-point font. new Font(name, size) keeps only the family, so the style resets to
        /// regular.
        /// </summary>
        public void imageSizeChange(ECharIconSize eIconSize)
        {
            switch (eIconSize)
            {
                case ECharIconSize.E_CHARICON_SIZE_MID:
                    ctmGroupBox1.BackgroundImage = Resources.X125_SelecterBar_rv;
                    this.cmbSetting.Font = new Font(this.cmbSetting.Font.Name, 9);
                    this.cmbSetting.IconSizeFix = m_IconSizeFix;
                    cmbSetting.eIconSize = ECharIconSize.E_CHARICON_SIZE_MID;
                    cmbSetting.changeIconSize();
                    // Must follow the bar image assignment, because changeFilterModeView positions
                    // the radio buttons from ctmGroupBox1.BackgroundImage's size.
                    changeFilterModeView(eIconSize);
                    // FOVb, FOVi and DNG use the X3F select image for the left button; JPEG, TIFF
                    // and other types use the File image.
                    if (Extension == LanveNor.Manager.FileIOManager.EmFileType.FOVb ||
                        Extension == LanveNor.Manager.FileIOManager.EmFileType.FOVi ||
                        Extension == LanveNor.Manager.FileIOManager.EmFileType.DNG ||
                        Extension == LanveNor.Manager.FileIOManager.EmFileType.DNG
                        )
                        rdButtonLeft.SelectImage = Resources.X125_select_X3F;
                    else
                        rdButtonLeft.SelectImage = Resources.X125_select_File;
                    rdButtonCenter.SelectImage = Resources.X125_Select_Auto;
                    rdButtonRight.SelectImage = Resources.X125_Select_cstm;
                    break;

                case ECharIconSize.E_CHARICON_SIZE_LARGE:
                    ctmGroupBox1.BackgroundImage = Resources.X150_SelecterBar_rv;
                    this.cmbSetting.Font = new Font(this.cmbSetting.Font.Name, 10);
                    this.cmbSetting.IconSizeFix = m_IconSizeFix;
                    cmbSetting.eIconSize = ECharIconSize.E_CHARICON_SIZE_LARGE;
                    cmbSetting.changeIconSize();
                    changeFilterModeView(eIconSize);
                    if (Extension == LanveNor.Manager.FileIOManager.EmFileType.FOVb ||
                        Extension == LanveNor.Manager.FileIOManager.EmFileType.FOVi ||
                        Extension == LanveNor.Manager.FileIOManager.EmFileType.DNG ||
                        Extension == LanveNor.Manager.FileIOManager.EmFileType.DNG
                    )
                        rdButtonLeft.SelectImage = Resources.X150_select_X3F;
                    else
                        rdButtonLeft.SelectImage = Resources.X150_select_File;
                    rdButtonCenter.SelectImage = Resources.X150_Select_Auto;
                    rdButtonRight.SelectImage = Resources.X150_Select_cstm;
                    break;
                default:
                    // Covers the normal size and any other value. This branch does not call
                    // changeFilterModeView, so the radio buttons keep their current positions.
                    ctmGroupBox1.BackgroundImage = Resources.SelecterBar_rv;
                    // In palette mode the combo sits below the save button. With the designer's
                    // button at (5,5) and 39x38 in size, Bottom is 43, so Top becomes 48, Left
                    // becomes 3 and Width becomes 218.
                    if (m_bPaletteMode)
                    {
                        this.cmbSetting.IconSizeFix = true;
                        this.cmbSetting.Top = this.btnPltSave.Bottom + 5;
                        this.cmbSetting.Left = this.btnPltSave.Left - 2;
                        this.cmbSetting.Width = 218;
                    }
                    else
                    {
                        this.cmbSetting.Font = new Font(this.cmbSetting.Font.Name, 7);
                        this.cmbSetting.IconSizeFix = false;
                        cmbSetting.eIconSize = ECharIconSize.E_CHARICON_SIZE_NORMAL;
                    }
                    // Runs in both sub-branches; in palette mode the combo keeps whatever
                    // eIconSize it already had.
                    cmbSetting.changeIconSize();
                    if (m_Extension == LanveNor.Manager.FileIOManager.EmFileType.FOVb ||
                        Extension == LanveNor.Manager.FileIOManager.EmFileType.FOVi ||
                        Extension == LanveNor.Manager.FileIOManager.EmFileType.DNG ||
                        Extension == LanveNor.Manager.FileIOManager.EmFileType.DNG
                    )
                    {
                        iconX3F.BackgroundImage = m_ImgX3F_S;
                    }
                    else
                    {
                        iconX3F.BackgroundImage = (Extension == LanveNor.Manager.FileIOManager.EmFileType.JPEG) ? m_ImgJPEG_S : m_ImgTIFF_S;
                        iconX3F.Size = new Size();
                    }
                    // Sizes the caption icon to the pixel size of its image, whichever image was
                    // chosen above.
                    iconX3F.Size = new Size(iconX3F.BackgroundImage.Width, iconX3F.BackgroundImage.Height);     // Display the defaul image size
                    iconAuto.BackgroundImage = m_ImgAuto_S;
                    iconCustom.BackgroundImage = m_ImgCstm_S;
                    break;
            }

            // CtmSppaSelector
            this.ctmSppaSelector.ChangeSelectedSection -= this.ctmSppaSelector_ChangeSelectedSection;
            // Removing the handler before adding it keeps exactly one subscription however often
            // this method runs. Otherwise each call would add another handler, and each section
            // change would be relayed that many times.
            this.ctmSppaSelector.ChangeSelectedSection += this.ctmSppaSelector_ChangeSelectedSection;
        }

        /// <summary>
        /// The setter stores the value before calling changeX3FLabelImage and setToolTip, because
        /// both read m_Extension. It does not recompute SPPA selector visibility; that happens only
        /// in uiFileVer.
        /// </summary>
        public LanveNor.Manager.FileIOManager.EmFileType Extension
        {
            get
            {
                return m_Extension;
            }
            set
            {
                m_Extension = value;
                changeX3FLabelImage();
                setToolTip();
                this.Invalidate();
            }
        }

        /// <summary>
        /// The getter returns X3F_MODE whenever neither the center nor the right button is checked,
        /// including when none is checked. The setter clears all three first so that at most one
        /// ends up checked. A value outside the three cases leaves all unchecked, which the getter
        /// then reads back as X3F_MODE.
        /// </summary>
        public LanveNor.Common.EmFilterMode FilterMode
        {
            get
            {
                if (rdButtonCenter.Checked == true)
                    return LanveNor.Common.EmFilterMode.AUTO_MODE;
                else if (rdButtonRight.Checked == true)
                    return LanveNor.Common.EmFilterMode.CUSTOM_MODE;
                else
                    return LanveNor.Common.EmFilterMode.X3F_MODE;
            }

            set
            {
                rdButtonCenter.Checked = false;
                rdButtonRight.Checked = false;
                rdButtonLeft.Checked = false;

                switch (value)
                {
                    case LanveNor.Common.EmFilterMode.AUTO_MODE:
                        rdButtonCenter.Checked = true;
                        break;
                    case LanveNor.Common.EmFilterMode.CUSTOM_MODE:
                        rdButtonRight.Checked = true;
                        break;
                    case LanveNor.Common.EmFilterMode.X3F_MODE:
                        rdButtonLeft.Checked = true;
                        break;
                }
                this.Invalidate();
            }
        }

        /// <summary>
        /// The sender is cast to CtmRadioButton and matched by case-insensitive name. The combo box
        /// is enabled only for custom mode. When nobody subscribes to AdjustModeChanged, nothing
        /// here runs, so the combo's enabled state does not change either.
        /// </summary>
        private void rdButtonCenter_Click(object sender, System.EventArgs e)
        {
            if (this.AdjustModeChanged != null)
            {
                AdjustModeEventArgs eva = new AdjustModeEventArgs();
                if (String.Compare(this.rdButtonLeft.Name, (((CtmRadioButton)sender).Name), true) == 0)
                {
                    eva.Mode = LanveNor.Common.EmFilterMode.X3F_MODE;
                    cmbSetting.Enabled = false;
                }
                if (String.Compare(this.rdButtonCenter.Name, (((CtmRadioButton)sender).Name), true) == 0)
                {
                    eva.Mode = LanveNor.Common.EmFilterMode.AUTO_MODE;
                    cmbSetting.Enabled = false;
                }
                if (String.Compare(this.rdButtonRight.Name, (((CtmRadioButton)sender).Name), true) == 0)
                {
                    eva.Mode = LanveNor.Common.EmFilterMode.CUSTOM_MODE;
                    cmbSetting.Enabled = true;
                }
                AdjustModeChanged(this, eva);
            }
        }

        protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
        {
            base.OnPaint(e);
        }

        /// <summary>
        /// Fits the control's height to whichever is the lowest visible part. With designer values,
        /// a visible combo at Y 39 with height 21 gives 39+21+10 = 70; when hidden, the height
        /// becomes the save button's 5+38 = 43.
        /// </summary>
        private void cmbSetting_VisibleChanged(object sender, EventArgs e)
        {
            if (cmbSetting.Visible == true)
            {
                this.Size = new Size(this.Width, cmbSetting.Location.Y + cmbSetting.Height + 10);
            }
            else
            {
                this.Size = new Size(this.Width, btnPltSave.Location.Y + btnPltSave.Height);
            }

        }

        /// <summary>
        /// Keys on cmbSetting.eIconSize, not m_eIconSize. For FOVb, FOVi and DNG it picks the
        /// caption per type (FOVb the X3F image, FOVi the X3I image, DNG the DNG image), stores it
        /// in the matching m_ImgX3F field, loads that size's save-button image set and shows the
        /// button. Other types get the JPEG caption for JPEG and the TIFF caption for anything
        /// else, and the save button is hidden.
        /// </summary>
        private void changeX3FLabelImage()
        {
            if (m_Extension == LanveNor.Manager.FileIOManager.EmFileType.FOVb ||
                Extension == LanveNor.Manager.FileIOManager.EmFileType.FOVi ||
                Extension == LanveNor.Manager.FileIOManager.EmFileType.DNG ||
                Extension == LanveNor.Manager.FileIOManager.EmFileType.DNG
                )
            {
                switch (cmbSetting.eIconSize)
                {
                    case Common.ECharIconSize.E_CHARICON_SIZE_LARGE:
                        if (m_Extension != LanveNor.Manager.FileIOManager.EmFileType.FOVi)
                            m_ImgX3F_L = m_Extension == LanveNor.Manager.FileIOManager.EmFileType.FOVb ? Resources.X150_X3F_Str : Resources.x150_DNG_Str;    // DNG-V1-0対応
                        else
                            m_ImgX3F_L = Resources.X150_X3I_Str;
                        iconX3F.BackgroundImage = m_ImgX3F_L;
                        rdButtonLeft.SelectImage = Resources.X150_select_X3F;
                        btnPltSave.ImageClick = Resources.x150_rawSave_Btn_Click;
                        btnPltSave.ImageStay = Resources.x150_rawSave_Btn_Stay;
                        btnPltSave.ImageRollover = Resources.x150_rawSave_Btn_Rollover;
                        btnPltSave.ImageNonActive = Resources.x150_rawSave_Btn_nonActive;
                        btnPltSave.Visible = true;
                        break;

                    case Common.ECharIconSize.E_CHARICON_SIZE_MID:
                        if (m_Extension != LanveNor.Manager.FileIOManager.EmFileType.FOVi)
                            m_ImgX3F_M = m_Extension == LanveNor.Manager.FileIOManager.EmFileType.FOVb ? Resources.X125_X3F_Str : Resources.x125_DNG_Str;    // DNG-V1-0対応
                        else
                            m_ImgX3F_M = Resources.X125_X3I_Str;
                        iconX3F.BackgroundImage = m_ImgX3F_M;
                        rdButtonLeft.SelectImage = Resources.X125_select_X3F;
                        btnPltSave.ImageClick = Resources.x125_rawSave_Btn_Click;
                        btnPltSave.ImageStay = Resources.x125_rawSave_Btn_Stay;
                        btnPltSave.ImageRollover = Resources.x125_rawSave_Btn_Rollover;
                        btnPltSave.ImageNonActive = Resources.x125_rawSave_Btn_nonActive;
                        btnPltSave.Visible = true;
                        break;

                    case Common.ECharIconSize.E_CHARICON_SIZE_NORMAL:
                    default:
                        if (m_Extension != LanveNor.Manager.FileIOManager.EmFileType.FOVi)
                            m_ImgX3F_S = m_Extension == LanveNor.Manager.FileIOManager.EmFileType.FOVb ? Resources.X3F_Str : Resources.DNG_Str;    // DNG-V1-0対応
                        else
                            m_ImgX3F_S = Resources.X3I_Str;
                        iconX3F.BackgroundImage = m_ImgX3F_S;
                        rdButtonLeft.SelectImage = Resources.select_X3F;
                        btnPltSave.ImageClick = Resources.rawSave_Btn_Click;
                        btnPltSave.ImageStay = Resources.rawSave_Btn_Stay;
                        btnPltSave.ImageRollover = Resources.rawSave_Btn_Rollover;
                        btnPltSave.ImageNonActive = Resources.rawSave_Btn_nonActive;
                        btnPltSave.Visible = true;
                        break;
                }
            }
            else
            {
                switch (cmbSetting.eIconSize)
                {
                    case Common.ECharIconSize.E_CHARICON_SIZE_LARGE:
                        iconX3F.BackgroundImage = ((m_Extension == LanveNor.Manager.FileIOManager.EmFileType.JPEG) ? m_ImgJPEG_L : m_ImgTIFF_L);
                        rdButtonLeft.SelectImage = Resources.X150_select_File;
                        break;

                    case Common.ECharIconSize.E_CHARICON_SIZE_MID:
                        iconX3F.BackgroundImage = ((m_Extension == LanveNor.Manager.FileIOManager.EmFileType.JPEG) ? m_ImgJPEG_M : m_ImgTIFF_M);
                        rdButtonLeft.SelectImage = Resources.X125_select_File;
                        break;

                    case Common.ECharIconSize.E_CHARICON_SIZE_NORMAL:
                    default:
                        iconX3F.BackgroundImage = (m_Extension == LanveNor.Manager.FileIOManager.EmFileType.JPEG) ? m_ImgJPEG_S : m_ImgTIFF_S;
                        rdButtonLeft.SelectImage = Resources.select_File;
                        break;
                }
                btnPltSave.Visible = false;
            }

            // In palette mode, JPEG and TIFF move the control to X -34 with height 3+39 = 42;
            // other types go to X 5 with height 30+39 = 69. Y is kept in both cases.
            if (m_bPaletteMode)
            {
                this.Location = (m_Extension == LanveNor.Manager.FileIOManager.EmFileType.JPEG || m_Extension == LanveNor.Manager.FileIOManager.EmFileType.TIFF) ? new Point(-34, this.Location.Y) : new Point(5, this.Location.Y);
                this.Size = (m_Extension == LanveNor.Manager.FileIOManager.EmFileType.JPEG || m_Extension == LanveNor.Manager.FileIOManager.EmFileType.TIFF) ? new Size(this.Size.Width, 3 + 39) : new Size(this.Size.Width, 30 + 39);
            }

            iconX3F.Size = new Size(iconX3F.BackgroundImage.Width, iconX3F.BackgroundImage.Height);     // Display the defaul image size
            // Redraws the save button at once so its new image set shows without waiting for a
            // repaint.
            btnPltSave.Refresh();
        }

        /// <summary>
        /// Centers each radio button vertically on the bar image: Top is half the image height
        /// minus half the button height. Horizontally, the center button gets the image width
        /// halved minus half its own width; for instance, a 164-pixel bar and a 13-pixel button
        /// give 82 - 6 = 76. The side margin comes from the enum's numeric value (MID + 1, or
        /// LARGE), so renumbering ECharIconSize moves the buttons. Other sizes leave the positions
        /// unchanged.
        /// </summary>
        private void changeFilterModeView(Common.ECharIconSize marginBase)
        {
            int margin = 0;

            iconAuto.Size = iconAuto.BackgroundImage.Size;  //AutoSizeだと勝手に大きくなるのでここで設定
            iconX3F.Size = iconX3F.BackgroundImage.Size;    //AutoSizeだと勝手に大きくなるのでここで設定
            iconCustom.Size = iconCustom.BackgroundImage.Size;  //AutoSizeだと勝手に大きくなるのでここで設定

            if (marginBase == Common.ECharIconSize.E_CHARICON_SIZE_MID)
            {
                margin = (int)marginBase + 1;

                rdButtonLeft.Left = margin;
                rdButtonLeft.Top = ctmGroupBox1.BackgroundImage.Height / 2 - (rdButtonLeft.Height / 2);

                rdButtonCenter.Left = ctmGroupBox1.BackgroundImage.Width / 2 - (rdButtonCenter.Width / 2);
                rdButtonCenter.Top = ctmGroupBox1.BackgroundImage.Height / 2 - (rdButtonCenter.Height / 2);

                rdButtonRight.Left = ctmGroupBox1.BackgroundImage.Width - (rdButtonRight.Width + margin);
                rdButtonRight.Top = ctmGroupBox1.BackgroundImage.Height / 2 - (rdButtonRight.Height / 2);
            }
            else if (marginBase == Common.ECharIconSize.E_CHARICON_SIZE_LARGE)
            {
                margin = (int)marginBase;

                rdButtonLeft.Left = margin;
                rdButtonLeft.Top = ctmGroupBox1.BackgroundImage.Height / 2 - (rdButtonLeft.Height / 2);

                rdButtonCenter.Left = ctmGroupBox1.BackgroundImage.Width / 2 - (rdButtonCenter.Width / 2) - 1;
                rdButtonCenter.Top = ctmGroupBox1.BackgroundImage.Height / 2 - (rdButtonCenter.Height / 2);

                rdButtonRight.Left = ctmGroupBox1.BackgroundImage.Width - (rdButtonRight.Width + margin + 1);
                rdButtonRight.Top = ctmGroupBox1.BackgroundImage.Height / 2 - (rdButtonRight.Height / 2);
            }
        }

        /// <summary>
        /// Runs its cleanup only when disposing and components is set. It unhooks the combo handler
        /// attached in InitializeComponent and clears the tooltip's registrations before disposing
        /// the container.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                this.cmbSetting.VisibleChanged -= new System.EventHandler(this.cmbSetting_VisibleChanged);
                ToolTip1.RemoveAll();
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. The combo box and SPPA selector start hidden; iconX3F and the three
        /// radio buttons are children of ctmGroupBox1, so their coordinates are relative to the
        /// bar. The combo's VisibleChanged handler is attached here, and layout is suspended while
        /// properties are set so it is recalculated once at the end.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ctmRvToolctrlMidS));
            this.iconCustom = new GeneralPurposeControl();
            this.iconAuto = new GeneralPurposeControl();
            this.btnPltSave = new CtmButtonRepair();
            this.cmbSetting = new CtmComboBox();
            this.ctmGroupBox1 = new CtmGroupBox();
            this.iconX3F = new GeneralPurposeControl();
            this.rdButtonRight = new CtmRadioButton();
            this.rdButtonCenter = new CtmRadioButton();
            this.rdButtonLeft = new CtmRadioButton();
            this.ctmSppaSelector = new CtmSppaSelectorV();
            this.ctmGroupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // iconCustom
            // 
            this.iconCustom.AutoSize = true;
            this.iconCustom.BackgroundImage = global::LanveNor.Properties.Resources.Cstm_Str1;
            this.iconCustom.BackgroundImageLayout = ImageLayout.None;
            this.iconCustom.Location = new System.Drawing.Point(184, 28);
            this.iconCustom.Name = "iconCustom";
            this.iconCustom.Size = new System.Drawing.Size(35, 10);
            this.iconCustom.TabStop = false;
            // 
            // iconAuto
            // 
            this.iconAuto.AutoSize = true;
            this.iconAuto.BackgroundImage = global::LanveNor.Properties.Resources.Auto_Str1;
            this.iconAuto.BackgroundImageLayout = ImageLayout.Center;
            this.iconAuto.Location = new System.Drawing.Point(139, 25);
            this.iconAuto.Name = "iconAuto";
            this.iconAuto.Size = new System.Drawing.Size(30, 13);
            this.iconAuto.TabStop = false;
            // 
            // btnPltSave
            // 
            this.btnPltSave.AutoSize = true;
            this.btnPltSave.BackgroundImage = global::LanveNor.Properties.Resources.rawSave_Btn_Stay;
            this.btnPltSave.BackgroundImageLayout = ImageLayout.None;
            this.btnPltSave.bSwitch = false;
            this.btnPltSave.bSwitchStatus = false;
            this.btnPltSave.ImageClick = global::LanveNor.Properties.Resources.rawSave_Btn_Click;
            this.btnPltSave.ImageNonActive = global::LanveNor.Properties.Resources.rawSave_Btn_nonActive;
            this.btnPltSave.ImageRollover = global::LanveNor.Properties.Resources.rawSave_Btn_Rollover;
            this.btnPltSave.ImageRolloverOn = null;
            this.btnPltSave.ImageStay = global::LanveNor.Properties.Resources.rawSave_Btn_Stay;
            this.btnPltSave.ImageStayOn = null;
            this.btnPltSave.Location = new System.Drawing.Point(5, 5);
            this.btnPltSave.Name = "btnPltSave";
            this.btnPltSave.Size = new System.Drawing.Size(39, 38);
            this.btnPltSave.TabIndex = 0;
            this.btnPltSave.ToolTipText = null;
            // 
            // cmbSetting
            // 
            this.cmbSetting.AllLineDisp = false;
            this.cmbSetting.BackColor = System.Drawing.Color.Transparent;
            this.cmbSetting.CbPaletteParam = null;
            this.cmbSetting.CbPaletteParamBatch = null;
            this.cmbSetting.DropDownLines = 3;
            this.cmbSetting.eIconSize = LanveNor.Ui.Common.ECharIconSize.E_CHARICON_SIZE_NORMAL;
            this.cmbSetting.Font = new System.Drawing.Font("Verdana", 6.75F);
            this.cmbSetting.IconSizeFix = false;
            this.cmbSetting.Location = new System.Drawing.Point(92, 39);
            this.cmbSetting.Name = "cmbSetting";
            this.cmbSetting.SelectedIndex = -1;
            this.cmbSetting.SelectedItem = null;
            this.cmbSetting.SelectedText = "";
            this.cmbSetting.Size = new System.Drawing.Size(124, 21);
            this.cmbSetting.TabIndex = 1;
            this.cmbSetting.Visible = false;
            this.cmbSetting.VisibleChanged += new System.EventHandler(this.cmbSetting_VisibleChanged);
            // 
            // ctmGroupBox1
            // 
            this.ctmGroupBox1.AutoSize = true;
            this.ctmGroupBox1.BackColor = System.Drawing.Color.Transparent;
            this.ctmGroupBox1.BackgroundImage = global::LanveNor.Properties.Resources.SelecterBar_rv;
            this.ctmGroupBox1.BackgroundImageLayout = ImageLayout.None;
            this.ctmGroupBox1.Controls.Add(this.iconX3F);
            this.ctmGroupBox1.Controls.Add(this.rdButtonRight);
            this.ctmGroupBox1.Controls.Add(this.rdButtonCenter);
            this.ctmGroupBox1.Controls.Add(this.rdButtonLeft);
            this.ctmGroupBox1.Location = new System.Drawing.Point(90, 7);
            this.ctmGroupBox1.Name = "ctmGroupBox1";
            this.ctmGroupBox1.Size = new System.Drawing.Size(131, 32);
            this.ctmGroupBox1.TabStop = false;
            // 
            // iconX3F
            // 
            this.iconX3F.AutoSize = true;
            this.iconX3F.BackgroundImage = global::LanveNor.Properties.Resources.X3F_Str;
            this.iconX3F.BackgroundImageLayout = ImageLayout.None;
            this.iconX3F.Location = new System.Drawing.Point(2, 21);
            this.iconX3F.Name = "iconX3F";
            this.iconX3F.Size = new System.Drawing.Size(30, 14);
            this.iconX3F.TabStop = false;
            // 
            // rdButtonRight
            // 
            this.rdButtonRight.BackColor = System.Drawing.Color.Transparent;
            this.rdButtonRight.BackgroundImageLayout = ImageLayout.None;
            this.rdButtonRight.bBackGroundImage = false;
            this.rdButtonRight.Checked = false;
            this.rdButtonRight.Font = new System.Drawing.Font("Verdana", 7F);
            this.rdButtonRight.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.rdButtonRight.Location = new System.Drawing.Point(109, 3);
            this.rdButtonRight.Name = "rdButtonRight";
            this.rdButtonRight.SelectImage = global::LanveNor.Properties.Resources.Select_cstm;
            this.rdButtonRight.Shadow = true;
            this.rdButtonRight.Size = new System.Drawing.Size(13, 12);
            this.rdButtonRight.TabStop = false;
            this.rdButtonRight.TextAlign = HorizontalAlignment.Left;
            this.rdButtonRight.usItemNo = ((ushort)(0));
            // 
            // rdButtonCenter
            // 
            this.rdButtonCenter.BackColor = System.Drawing.Color.Transparent;
            this.rdButtonCenter.BackgroundImageLayout = ImageLayout.None;
            this.rdButtonCenter.bBackGroundImage = false;
            this.rdButtonCenter.Checked = false;
            this.rdButtonCenter.Font = new System.Drawing.Font("Verdana", 7F);
            this.rdButtonCenter.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.rdButtonCenter.Location = new System.Drawing.Point(56, 3);
            this.rdButtonCenter.Name = "rdButtonCenter";
            this.rdButtonCenter.SelectImage = ((System.Drawing.Image)(resources.GetObject("rdButtonCenter.SelectImage")));
            this.rdButtonCenter.Shadow = true;
            this.rdButtonCenter.Size = new System.Drawing.Size(13, 12);
            this.rdButtonCenter.TabStop = false;
            this.rdButtonCenter.TextAlign = HorizontalAlignment.Left;
            this.rdButtonCenter.usItemNo = ((ushort)(0));
            // 
            // rdButtonLeft
            // 
            this.rdButtonLeft.BackColor = System.Drawing.Color.Transparent;
            this.rdButtonLeft.BackgroundImageLayout = ImageLayout.None;
            this.rdButtonLeft.bBackGroundImage = false;
            this.rdButtonLeft.Checked = false;
            this.rdButtonLeft.Font = new System.Drawing.Font("Verdana", 7F);
            this.rdButtonLeft.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.rdButtonLeft.Location = new System.Drawing.Point(3, 3);
            this.rdButtonLeft.Name = "rdButtonLeft";
            this.rdButtonLeft.SelectImage = ((System.Drawing.Image)(resources.GetObject("rdButtonLeft.SelectImage")));
            this.rdButtonLeft.Shadow = true;
            this.rdButtonLeft.Size = new System.Drawing.Size(13, 12);
            this.rdButtonLeft.TabStop = false;
            this.rdButtonLeft.TextAlign = HorizontalAlignment.Left;
            this.rdButtonLeft.usItemNo = ((ushort)(0));
            // 
            // ctmSppaSelector
            // 
            this.ctmSppaSelector.AutoSize = true;
            this.ctmSppaSelector.BackColor = System.Drawing.Color.Transparent;
            this.ctmSppaSelector.bLastSetting = false;
            this.ctmSppaSelector.eIconSize = LanveNor.Ui.Common.ECharIconSize.E_CHARICON_SIZE_NORMAL;
            this.ctmSppaSelector.eSelectedGroup = LanveNor.Common.E_SPPA_SELECT_GROUP.E_SPPA_LAST_STG;
            this.ctmSppaSelector.Location = new System.Drawing.Point(49, 8);
            this.ctmSppaSelector.Name = "ctmSppaSelector";
            this.ctmSppaSelector.Size = new System.Drawing.Size(42, 45);
            this.ctmSppaSelector.TabStop = false;
            this.ctmSppaSelector.Visible = false;
            // 
            // ctmRvToolctrlMidS
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.AutoSize = true;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.iconCustom);
            this.Controls.Add(this.iconAuto);
            this.Controls.Add(this.btnPltSave);
            this.Controls.Add(this.cmbSetting);
            this.Controls.Add(this.ctmGroupBox1);
            this.Controls.Add(this.ctmSppaSelector);
            this.DoubleBuffered = true;
            this.Name = "ctmRvToolctrlMidS";
            this.Size = new System.Drawing.Size(224, 63);
            this.ctmGroupBox1.ResumeLayout(false);
            this.ctmGroupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// Carries the chosen mode to AdjustModeChanged subscribers; Mode keeps the enum's default
        /// when the sender's name matches none of the three buttons.
        /// </summary>
        public class AdjustModeEventArgs : System.EventArgs
        {
            public LanveNor.Common.EmFilterMode Mode;

        }

        /// <summary>
        /// Signature for AdjustModeChanged subscribers; the sender is this control.
        /// </summary>
        public delegate void AdjustModeEventHandler(object sender, AdjustModeEventArgs e);

        /// <summary>
        /// Signature for ChangeSelectedSection; it passes only the newly selected group, with no
        /// sender.
        /// </summary>
        public delegate void ChangeSelectedSectionHandler(LanveNor.Common.E_SPPA_SELECT_GROUP eSelectedSection);
    }
}
