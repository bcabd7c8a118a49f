/*
 * Builds the left strip of a viewer toolbar from a designer layout: eight image buttons, a
 * file-number stepper and an aspect combo box. The constructor stores a string-enum name on each
 * button as its tooltip key. OnLoad turns each key into display text and colour on a new ToolTip.
 * setTrimmingMode shows or hides the aspect combo box, which starts hidden.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;

using LanveNor.Common;
using LanveNor.Manager.PreferenceManager;
using LanveNor.Ui.Common;
using LanveNor.Manager.FileIOManager;
using LanveNor.Ui.Utilities;

namespace LanveNor.Ui.Control
{
    public partial class ctmRvToolctrlLeftS : UserControl
    {
        /// <summary>
        /// File types for which the aspect combo box stays hidden, even in trimming mode.
        /// </summary>
        private readonly List<EmFileType> NotSupportFileTypes = new List<EmFileType> { EmFileType.FOVb };

        #region コンストラクタ・デストラクタ

        public ctmRvToolctrlLeftS()
        {
            InitializeComponent();
            // These values are enum names, not display text. OnLoad resolves them, so they must be
            // set before the control loads.
            btnImgSave.ToolTipText = StringTextEnums.E_STR_MENU_FILE_SAVE.ToString();
            btnInfo.ToolTipText = StringTextEnums.E_STR_CONTEXT_INFO.ToString();
            btnPrt.ToolTipText = StringTextEnums.E_STR_TOOLTIP_PRINT.ToString();
            btnRotate_L.ToolTipText = StringTextEnums.E_STR_MENU_EDIT_ROTATE_LEFT.ToString();
            btnRotate_R.ToolTipText = StringTextEnums.E_STR_MENU_EDIT_ROTATE_RIGHT.ToString();
            btnMark.ToolTipText = StringTextEnums.E_STR_CONTEXT_MARK.ToString();
            btnLock.ToolTipText = StringTextEnums.E_STR_CONTEXT_PROTECT.ToString();
            btnDelete.ToolTipText = StringTextEnums.E_STR_CONTEXT_DELETE.ToString();
        }
        #endregion

        #region---OnLoad---
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Drops any earlier ToolTip so that a repeated load does not keep stale tooltip
            // registrations.
            if (ToolTip1 != null)
            {
                this.ToolTip1.RemoveAll();
                this.ToolTip1.Dispose();
                ToolTip1 = null ;
            }
            ToolTip1 = new System.Windows.Forms.ToolTip();
            this.ToolTip1.InitialDelay = 1000;
            this.ToolTip1.ReshowDelay = 1000;
            this.ToolTip1.AutoPopDelay = 10000;
            this.ToolTip1.ShowAlways = false;
            for (int i = 0; i < this.Controls.Count; i++)
            {
                // Only button children with a non-empty key get a tooltip. The stepper and combo
                // box are passed over.
                if (this.Controls[i] is CtmButtonRepair && ((CtmButtonRepair)this.Controls[i]).ToolTipText != null && "" != ((CtmButtonRepair)this.Controls[i]).ToolTipText )
                {
                    StringTxtData stringTxt = Utility.getStringTxt(((CtmButtonRepair)this.Controls[i]).ToolTipText);
                    ToolTip1.SetToolTip((CtmButtonRepair)this.Controls[i], stringTxt.Text);
                    // ForeColor belongs to the whole ToolTip, so the colour of the last button
                    // processed is the one kept.
                    ToolTip1.ForeColor = stringTxt.StringColor;
                }
            }
        }

        #endregion
        public void setTrimmingMode(ushort trimmingMode, EmFileType fileType)
        {
            // Mode 0 hides the combo box. Mode 1 with FOVb also hides it. Mode 1 with any other
            // type shows it.
            ctmCmbAspectSetting1.Visible = 0 < trimmingMode && !NotSupportFileTypes.Contains(fileType);
        }

        public void imageSizeChange(ECharIconSize eIconSize)
        {

        }
    }

}
