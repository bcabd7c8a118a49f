/*
 * Debug page that hosts a SWhiteBalanceSheet in its VLayout, with one handler that calls Cancel
 * and one that creates a FilePageClass.Open bound to this page.
 */
using System;
using LanveNor.Common;
using LanveNor.Ui.View;
using LanveNor.Ui.Forms;
using Microsoft.Maui.Controls;

namespace LanveNor.Ui.Forms;

public partial class Z_DebugPage : ContentPage
{
    public Z_DebugPage()
    {
        InitializeComponent();
        Initialize();
        SWhiteBalanceSheet wBalanceSheet = new SWhiteBalanceSheet();
        VLayout.Add(wBalanceSheet);
    }

    void Initialize()
    {

    }

    private void Button_Clicked(object sender, EventArgs e)
    {
        try
        {
            Cancel();
        }
        catch(Exception)
        {
            // throw; rethrows with the original stack trace, so the catch leaves any exception
            // unchanged.
            throw;
        }
    }

    private void OpenButtonClicked(object sender, EventArgs e)
    {
        FilePageClass.Open open = new FilePageClass.Open();
        open.ActiveWindow = this;
    }
}
