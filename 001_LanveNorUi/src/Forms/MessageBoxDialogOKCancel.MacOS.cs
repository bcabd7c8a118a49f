/*
 * Shows a two-button native alert. Each of the four strings is looked up as a resource key, the
 * resolved texts fill a DATA_FOR_NSAlert, and the alert's return code becomes OK or Cancel.
 */
using System;

using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Handlers;

using UIKit;
using Foundation;

using LanveNor;
using LanveNor.Ui.Control;
using LanveNor.Ui.Resource;

using StringTxtData = LanveNor.Manager.PreferenceManager.StringTxtData;

using LanveNor.Ui.Utilities;

namespace LanveNor.Ui.Forms
{
    public class MessageBoxDialogOKCancel : IDisposable
    {
        string m_MessageText;
        string m_InformativeText;

        public MessageBoxDialogOKCancel(string message, string informative)
        {
            m_MessageText = message;
            m_InformativeText = informative;
        }

        public DialogResult RunModal()
        {
            var refTxts = new string[]
            {
                m_MessageText, m_InformativeText,
                "E_STR_MSGDLG_OK", "E_STR_MSGDLG_CANCEL"

            };
            var retTxts = new string[] { "", "", "", "" };
            for(int idx = 0; idx < refTxts.GetLength(0); idx++)
            {
                var refStrTxt = refTxts[idx];
                // The message and informative arguments are keys, not display text. A key with no
                // resource entry leaves its slot as an empty string.
                StringTxtData? targetTxt = Utility.GetStringTxt4Control(refStrTxt);
                if(targetTxt != null)
                {
                    retTxts[idx] = targetTxt.Text;
                }
            }
            DATA_FOR_NSAlert data = new DATA_FOR_NSAlert
            {
                MessageText = retTxts[0],
                InformativeText = retTxts[1],
                BtnTitle1 = retTxts[2],
                BtnTitle2 = retTxts[3],
            };
            MacOSUtilsMgr.RunModalInformationalAlert(ref data);
            // Only a return code of 0 maps to OK; any other value, not just 1, is reported as
            // Cancel.
            if(data.retCode == 0)
            {
                return DialogResult.OK;
            }
            else
            {
                return DialogResult.Cancel;
            }
        }
        public void Dispose()
        {
        }
    }
}
