/*
 * Partial dialog whose write-only flags each tick a checkbox and pass the same value to
 * SetControlLine for the matching section, and which copies the window location into
 * wRenderLocation whenever the layout's handler changes.
 */
using Microsoft.Maui.Controls.Xaml;
using LanveNor.Ui.Forms.PrintDefine;

namespace LanveNor.Ui.Forms;

public partial class InfoPrintDialog : InfoPrintDialogBase
{
    public void AwakeFromNib()
    {
    }

    public bool CheckedBaseInfo
    {
        set
        {
            this.chkBasic.IsChecked = value;
            SetControlLine(BaseInfo, value);
        }
    }
    public bool CheckedPictureInfo
    {
        set
        {
            this.chkPhoto.IsChecked = value;
            SetControlLine(PictureInfo, value);
        }
    }

    private void HandleBtnFontActivated(object sender, EventArgs e)
    {
    }

    public InfoPrintingPosition Position
    {
        set
        {
     
        }
    }

    private void absLayout_HandlerChanged(object sender, EventArgs e)
    {
        wRenderLocation = this.Location;
    }
}
