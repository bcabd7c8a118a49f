/*
 * Builds the right strip of the viewer toolbar: full-resolution, fit, 1:1 and loupe buttons, plus
 * zoom and loupe-rate combo boxes. The constructor sets tooltip keys on three of the buttons.
 * btnSame gets no key, so the OnLoad loop skips it. OnLoad then creates the ToolTip, resolves the
 * keys, and fills both combo boxes, selecting the first entry of each.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

using LanveNor.Common;
using LanveNor.Manager.PreferenceManager;
using LanveNor.Manager.FileIOManager;
using LanveNor.Ui.Common;
using LanveNor.Ui.Utilities;

namespace LanveNor.Ui.Control
{
    public partial class ctmRvToolctrlRightS : UserControl
    {
        public ctmRvToolctrlRightS()
        {
            InitializeComponent();
            // These are enum names, which OnLoad turns into text and colour through
            // Utility.getStringTxt.
            btnFitin.ToolTipText = StringTextEnums.E_STR_TRIM_MODE_FIT.ToString() ;
            btnLoupe.ToolTipText = StringTextEnums.E_STR_TRIM_MODE_LOUPE.ToString();
            btnFullres.ToolTipText = StringTextEnums.E_STR_VIEW_MODE.ToString();
        }

        #region ---OnLoad---
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            ToolTip1 = new System.Windows.Forms.ToolTip();
            this.ToolTip1.InitialDelay = 1000;
            this.ToolTip1.ReshowDelay = 1000;
            this.ToolTip1.AutoPopDelay = 10000;
            this.ToolTip1.ShowAlways = false;
            for (int i = 0; i < this.Controls.Count; i++)
            {
                // Only button children with a non-empty key are registered. Both combo boxes fail
                // the type test.
                if (this.Controls[i] is CtmButtonRepair && ((CtmButtonRepair)this.Controls[i]).ToolTipText != null && "" != ((CtmButtonRepair)this.Controls[i]).ToolTipText)
                {
                    StringTxtData stringTxt = Utility.getStringTxt(((CtmButtonRepair)this.Controls[i]).ToolTipText);
                    ToolTip1.SetToolTip((CtmButtonRepair)this.Controls[i], stringTxt.Text);
                    // ForeColor applies to the whole ToolTip, so the last registered button's
                    // colour wins.
                    ToolTip1.ForeColor = stringTxt.StringColor;
                }
            }
            // There are ten keys in ascending rate order. The position of each key is the index of
            // its entry in ctmCmbZoom.
            string[] strZoomRate = new string[]{"E_STR_THUMB_QUICK_CONTEXT_ZOOM_6",
            "E_STR_THUMB_QUICK_CONTEXT_ZOOM_12_5","E_STR_THUMB_QUICK_CONTEXT_ZOOM_25","E_STR_THUMB_QUICK_CONTEXT_ZOOM_50","E_STR_THUMB_QUICK_CONTEXT_ZOOM_100","E_STR_THUMB_QUICK_CONTEXT_ZOOM_200",
            "E_STR_THUMB_QUICK_CONTEXT_ZOOM_300","E_STR_THUMB_QUICK_CONTEXT_ZOOM_400","E_STR_THUMB_QUICK_CONTEXT_ZOOM_800","E_STR_THUMB_QUICK_CONTEXT_ZOOM_1600"};

            foreach (string str in strZoomRate)
            {
                // The key goes through StringTextUtility.GetStringText and then
                // PreferenceManager.getStringTxtData. The result may be null or carry empty text.
                StringTxtData stringTxt = PreferenceManager.getStringTxtData(StringTextUtility.GetStringText(str));
                if (stringTxt != null && !String.IsNullOrEmpty(stringTxt.Text))
                {
                    ctmCmbZoom.Items.Add(stringTxt.Text);
                    // Font and colour are set on the whole combo box, so the last non-null result
                    // decides them.
                    ctmCmbZoom.Font = stringTxt.StringFont;
                    ctmCmbZoom.ForeColor = stringTxt.StringColor;
                }
                else
                {
                    // An empty entry is still added to keep indices aligned with strZoomRate. If
                    // the third key has no text, index 2 holds "" and later keys keep their
                    // indices.
                    ctmCmbZoom.Items.Add("");
                    if (stringTxt != null)
                    {
                        ctmCmbZoom.Font = stringTxt.StringFont;
                        ctmCmbZoom.ForeColor = stringTxt.StringColor;
                    }
                }
            }
            // Selects the first key's entry, even if it resolved to an empty string.
            ctmCmbZoom.SelectedIndex = 0;

            // Loupe rates are fixed literals and do not go through the string tables. Index 0 is
            // 100%.
            string[] strLoupeRate = new string[]{"100%","200%",
            "300%","400%",
            "500%","600%",
            "700%","800%"};
            foreach (string str in strLoupeRate)
            {
                ctmCmbLoupe.Items.Add(str);
            }
            ctmCmbLoupe.SelectedIndex = 0;
        }
        #endregion
        public void imageSizeChange(ECharIconSize sIconSize)
        {

        }

    }

}
