/*
 * View that shows the pixel position X and Y and the R, G and B values under the pointer. The
 * constructor loads the XAML and then styles each title and value label pair from preference
 * string data. PositionAndColor truncates the point to integers and writes all five value labels.
 */
using LanveNor.Common;

namespace LanveNor.Ui.Control;

using PreferenceManager = LanveNor.Manager.PreferenceManager;
using Point = Microsoft.Maui.Graphics.Point;
using Color = Microsoft.Maui.Graphics.Color;

public partial class PixelPositionCtrl : ContentView
{
    public CtmPictureBox PictureBoxController
    {
        set
        {
        }
    }

    public PixelPositionCtrl()
    {
        InitializeComponent();

        // Must follow InitializeComponent, because the named labels and vLine exist only after the
        // XAML has loaded.
        AwakeFromNib();
    }

    /// <summary>
    /// For each of X, Y, R, G and B, the key is resolved through GetStringText and then
    /// getStringTxtData. If the data is null, both labels in that pair keep their XAML defaults.
    /// Otherwise the value label takes the title's color and font but starts empty until the first
    /// PositionAndColor call.
    /// </summary>
    public void AwakeFromNib()
    {
        // X
        LanveNor.Manager.PreferenceManager.StringTxtData stringTextUtility = PreferenceManager.PreferenceManager.getStringTxtData(StringTextUtility.GetStringText("E_STR_ADJ_PIXELINFO_X"));
        if (stringTextUtility is not null)
        {
            this.lblXTitle.Text = stringTextUtility.Text;
            this.lblXTitle.TextColor = stringTextUtility.StringColor;
            this.lblXTitle.FontFamily = stringTextUtility.StringFont.Family;
            this.lblXTitle.FontSize = stringTextUtility.StringFont.Size;

            this.lblXValue.Text = "";
            this.lblXValue.TextColor = stringTextUtility.StringColor;
            this.lblXValue.FontFamily = stringTextUtility.StringFont.Family;
            this.lblXValue.FontSize = stringTextUtility.StringFont.Size;
        }

        // Y
        LanveNor.Manager.PreferenceManager.StringTxtData yStrData = PreferenceManager.PreferenceManager.getStringTxtData(StringTextUtility.GetStringText("E_STR_ADJ_PIXELINFO_Y"));
        if (yStrData is not null)
        {
            this.lblYTitle.Text = yStrData.Text;
            this.lblYTitle.TextColor = yStrData.StringColor;
            this.lblYTitle.FontFamily = yStrData.StringFont.Family;
            this.lblYTitle.FontSize = yStrData.StringFont.Size;

            this.lblYValue.Text = "";
            this.lblYValue.TextColor = yStrData.StringColor;
            this.lblYValue.FontFamily = yStrData.StringFont.Family;
            this.lblYValue.FontSize = yStrData.StringFont.Size;
        }

        // R
        LanveNor.Manager.PreferenceManager.StringTxtData rStrData = PreferenceManager.PreferenceManager.getStringTxtData(StringTextUtility.GetStringText("E_STR_ADJ_PIXELINFO_R"));
        if (rStrData is not null)
        {
            this.lblRTitle.Text = rStrData.Text;
            this.lblRTitle.TextColor = rStrData.StringColor;
            this.lblRTitle.FontFamily = rStrData.StringFont.Family;
            this.lblRTitle.FontSize = rStrData.StringFont.Size;

            this.lblRValue.Text = "";
            this.lblRValue.TextColor = rStrData.StringColor;
            this.lblRValue.FontFamily = rStrData.StringFont.Family;
            this.lblRValue.FontSize = rStrData.StringFont.Size;
        }

        // G
        LanveNor.Manager.PreferenceManager.StringTxtData gStrData = PreferenceManager.PreferenceManager.getStringTxtData(StringTextUtility.GetStringText("E_STR_ADJ_PIXELINFO_G"));
        if (gStrData is not null)
        {
            this.lblGTitle.Text = gStrData.Text;
            this.lblGTitle.TextColor = gStrData.StringColor;
            this.lblGTitle.FontFamily = gStrData.StringFont.Family;
            this.lblGTitle.FontSize = gStrData.StringFont.Size;

            this.lblGValue.Text = "";
            this.lblGValue.TextColor = gStrData.StringColor;
            this.lblGValue.FontFamily = gStrData.StringFont.Family;
            this.lblGValue.FontSize = gStrData.StringFont.Size;
        }

        LanveNor.Manager.PreferenceManager.StringTxtData bStrData = PreferenceManager.PreferenceManager.getStringTxtData(StringTextUtility.GetStringText("E_STR_ADJ_PIXELINFO_B"));
        if (bStrData is not null)
        {
            this.lblBTitle.Text = bStrData.Text;
            this.lblBTitle.TextColor = bStrData.StringColor;
            this.lblBTitle.FontFamily = bStrData.StringFont.Family;
            this.lblBTitle.FontSize = bStrData.StringFont.Size;

            this.lblBValue.Text = "";
            this.lblBValue.TextColor = bStrData.StringColor;
            this.lblBValue.FontFamily = bStrData.StringFont.Family;
            this.lblBValue.FontSize = bStrData.StringFont.Size;
        }

        // Loads the bar image by file name from the app's image resources.
        vLine.Source = "info_bar.png";
    }

    protected void Dispose(bool disposing)
    {
    }

    /// <summary>
    /// Rewrites all five value labels on every call, including those whose value did not change.
    /// </summary>
    void setHighFrequencyInfo(Point pos, Color posColor)
    {
        this.lblXValue.Text = GetIntString(pos.X);
        this.lblYValue.Text = GetIntString(pos.Y);
        this.lblRValue.Text = GetIntStringFromColor(posColor.Red);
        this.lblGValue.Text = GetIntStringFromColor(posColor.Green);
        this.lblBValue.Text = GetIntStringFromColor(posColor.Blue);
    }

    /// <summary>
    /// The int cast truncates toward zero, so 12.9 shows "12" and -0.5 shows "0".
    /// </summary>
    string GetIntString(double val) { return ((int)val).ToString(); }

    /// <summary>
    /// Color components range from 0 to 1 and are scaled to 0–255 and truncated, so 0.5 gives 127.5
    /// and shows "127", and 1.0 shows "255".
    /// </summary>
    string GetIntStringFromColor(float val) { return ((int)(val * 255)).ToString(); }

    public void PositionAndColor(Point ptNoFlip, Color rgb)
    {
        // Truncates each coordinate to a whole number, so (10.7, 3.2) becomes (10, 3). The later
        // truncation in GetIntString then changes nothing.
        Point ptBmp = new Point((int)ptNoFlip.X, (int)ptNoFlip.Y);
        setHighFrequencyInfo(ptBmp, rgb);

    }
}
