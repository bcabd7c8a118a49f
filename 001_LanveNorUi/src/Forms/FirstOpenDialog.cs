/*
 * Modal page whose constructor builds the XAML-defined controls and then fills in their localized
 * texts.
 */
using System;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;

using LanveNor;
using LanveNor.Ui.Control;
using LanveNor.Ui.Resource;
using LanveNor.Resource;

using Common_MAUI.Define;
using LanveNor.Manager;
using LanveNor.Ui.Utilities;

using StringTxtData = LanveNor.Manager.PreferenceManager.StringTxtData;

namespace LanveNor.Ui.Forms
{
    public partial class FirstOpenDialog : CtmPage4Modal
    {
        public FirstOpenDialog()
        {
            InitializeComponent();

            var layouts = new Microsoft.Maui.Controls.Layout[]
            {
                absLayout
            };
            // Each listed layout gets its resource texts applied. absLayout is the only entry, so
            // controls outside it are not covered by this pass.
            foreach (var target in layouts)
            {
                target.SetupResourceTxt();
            }
        }

        void absLayout_HandlerChanged(object sender, EventArgs e)
        {
        }
    }
}
