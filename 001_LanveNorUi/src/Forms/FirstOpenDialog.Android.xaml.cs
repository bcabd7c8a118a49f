using Manager = LanveNor.Ui.Manager.PreferenceDataManager;

namespace LanveNor.Ui.Forms;

public partial class FirstOpenDialog : CtmPage4Modal
{
    /// <title>create method</title>
    /// <summary>create FirstOpenDialog on  /Android/Forms/OtherDialog/Firstopendialog</summary>
    public FirstOpenDialog()
    {
        // The page has no logic of its own; its content and layout come entirely from the XAML
        // loaded here.
        InitializeComponent();

    }

    /// <title>absLayout_HandlerChanged</title>
    /// <summary>handles HandlerChanged of AbsLayout</summary>
    /// <param name="sender">System.Object</param>
    /// <param name="e">System.EventArgs</param>
    /// <returns>void</returns>
    private void absLayout_HandlerChanged(object sender, System.EventArgs e)
    {

    }
}
