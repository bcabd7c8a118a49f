/*
 * Edits the list-filter preferences in a modal page: lock, monochrome mode, color labels,
 * star/mark values and target file type. LoadFilterDialog and SetFilterDialogInformation read
 * PreferenceData and set each image control's picture and State. HandleCheckBox keeps the image
 * groups mutually exclusive while the user clicks. dialogOk writes the chosen States and check
 * boxes back into PreferenceData. In the monochrome and mark groups the chosen control shows its
 * plain image and the others their _pushed variant, and each picture is an embedded resource named
 * after this type's namespace. The numbers stored for monochrome (0–2), mark (0–1) and target file
 * (0–5) must agree between the load and save paths.
 */
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using PreferenceManager_MAUI;
using LanveNor.Common;
using LanveNor.Ui.Manager;
using LanveNor.Ui.View;
using SkiaSharp;
using X3F_ENGINE;
using Manager = LanveNor.Ui.Manager;

namespace LanveNor.Ui.Forms;

public partial class FilterSettingDialog : CtmPage4Modal
{
    public FilterSettingDialog()
    {
        InitializeComponent();
    }

    /// <summary>
    /// AwakeFromNib
    /// </summary>
    public void AwakeFromNib()
    {
        // Stores the OK and cancel buttons in the dialogOkButton and dialogCancelButton members.
        dialogOkButton = ButtonOK;
        dialogCancelButton = ButtonCancel;
    }

    /// <summary>
    /// Handles HandlerChanged of absLayout
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void absLayout_HandlerChanged(object sender, EventArgs e)
    {
        // nop
    }

    /// <summary>
    /// Copies the dialog's current control states into PreferenceData; the lock flag follows
    /// Lock.State directly.
    /// </summary>
    public void dialogOk(object sender, EventArgs e)
    {

        // lock 等の設定
        if (Lock.State == false)
            PreferenceData.mBLockIsValid = false;
        else
            PreferenceData.mBLockIsValid = true;

        // Off, On and Mark map to 0, 1 and 2, the values SetFilterDialogInformation reads back; if
        // none of the three has State set, the saved value is left as it was.
        if (MonochromeOff.State == true)
            PreferenceData.mDwMarkFilterMonochrome = 0;
        else if (MonochromeOn.State == true)
            PreferenceData.mDwMarkFilterMonochrome = 1;
        else if (MonochromeMark.State == true)
            PreferenceData.mDwMarkFilterMonochrome = 2;

        // value walks the six entries 0–5 of mDwMarkFilterMarkChar below; markValue is never reset
        // inside the loop, so bits added in earlier passes carry into every later entry.
        int value = 0;
        uint markValue = 0;

        // Each color check box is saved as 1 or 0, which LoadFilterDialog later tests against 0 to
        // restore it.
        PreferenceData.mDwMarkFilterRed = RatingOne.IsChecked
            ? 1 : 0;
        PreferenceData.mDwMarkFilterYellow = RatingTwo.IsChecked
            ? 1 : 0;
        PreferenceData.mDwMarkFilterGreen = RatingThree.IsChecked
            ? 1 : 0;
        PreferenceData.mDwMarkFilterBlue = RatingFour.IsChecked
            ? 1 : 0;
        PreferenceData.mDwMarkFilterPurple = RatingFive.IsChecked
            ? 1 : 0;

        for (value = 0; value <= 5; value += 1)
        {
            // Entry 0 only gains COLOR_LABEL_NONE when RatingNone is checked; otherwise it adds no
            // new bits.
            if (value == 0)
            {
                if (RatingNone.IsChecked == true)
                    markValue = markValue | (uint)(EStarILevel.COLOR_LABEL_NONE);
            }
            else
            {
                // Each pass overwrites mDwMarkFilterEvValue. Values 1, 2 and 3 give -3, -2 and -1,
                // value 4 gives 4 and value 5 gives 1, so after the loop it holds 1.
                if (value == 4)
                    PreferenceData.mDwMarkFilterEvValue = (uint)value;
                else
                    PreferenceData.mDwMarkFilterEvValue = (uint)((4 - value) * -1);

                // Adds the level 5 - value at a shift of STAR_LEVEL1_SHIFT + value - 1. For
                // example, value 1 adds 4 at STAR_LEVEL1_SHIFT, value 2 adds 3 one bit higher, and
                // value 5 adds 0, contributing nothing.
                markValue = markValue | (uint)((5 - value) << ((int)EStarILevel.STAR_LEVEL1_SHIFT + (value - 1)));
            }
            // mark Value reset
            uint presetValue = PreferenceData.mDwMarkFilterMarkChar[value];
            // Clears only the bits under STAR_LEVEL_MASK in the stored entry, then ORs in
            // markValue, so any other bits already saved in that entry survive.
            presetValue = presetValue & (uint)~EStarILevel.STAR_LEVEL_MASK;
            presetValue = presetValue | markValue;
            PreferenceData.mDwMarkFilterMarkChar[value] = presetValue;
        }

        // Mark ON or Mark OFF
        if (MarkOff.State == true)
            PreferenceData.mDwMarkFilterIsUseMark = 0;
        else if (MarkOn.State == true)
            PreferenceData.mDwMarkFilterIsUseMark = 1;

        // The control order X3F, TIFF, DNG, AVI, X3I, JPEG matches the 0–5 values
        // SetFilterDialogInformation uses to mark the selected file type.
        PreferenceData.mDwMarkFilterTargetFile =
            Switch.WhichIsToggled([FileX3F, FileTIFF, FileDNG, FileAVI, FileX3I, FileJPEG]);
    }


    public void dialogCancel(object sender, EventArgs e)
    {
        // Closes the page before disposing the dialog.
        Page.Close();
        Dispose(true);
    }

    public void dialogAllSelect(object sender, EventArgs e)
    {
        allCheckOn();
    }

    public void dialogAllCancel(object sender, EventArgs e)
    {
    }

    /// <summary>
    /// Click handler shared by the image buttons. It repaints the group of the control that raised
    /// the event and clears the State of that group's other members. The lock pair is handled by a
    /// second, independent check after the first chain.
    /// </summary>
    private void HandleCheckBox(System.Object sender, System.EventArgs e)
    {
        string assemblyName = "";
        System.Reflection.Assembly assembly;

        // Choosing Off shows its plain image and the _pushed images for On and Mark, then clears
        // their States; the On and Mark branches below follow the same pattern.
        if (((ctmImage)sender) == MonochromeOff)
        {
            assembly = System.Reflection.Assembly.GetExecutingAssembly();
            assemblyName = this.GetType().Namespace + "." + "FilterMonochromeOff.png";

            var streamOff = assembly.GetManifestResourceStream(assemblyName);
            // The lambda captures the stream opened on the line above rather than opening a new
            // one each time it is invoked.
            MonochromeOff.Source = ImageSource.FromStream(() => streamOff);

            assemblyName = this.GetType().Namespace + "." + "FilterMonochromeOn_pushed.png";

            var streamOn = assembly.GetManifestResourceStream(assemblyName);
            MonochromeOn.Source = ImageSource.FromStream(() => streamOn);

            assemblyName = this.GetType().Namespace + "." + "FilterMonochromeMark_pushed.png";

            var streamMark = assembly.GetManifestResourceStream(assemblyName);
            MonochromeMark.Source = ImageSource.FromStream(() => streamMark);

            MonochromeOn.State = false;
            MonochromeMark.State = false;
        }
        else if (((ctmImage)sender) == MonochromeOn)
        {
            assembly = System.Reflection.Assembly.GetExecutingAssembly();
            assemblyName = this.GetType().Namespace + "." + "FilterMonochromeOff_pushed.png";

            var streamOff = assembly.GetManifestResourceStream(assemblyName);
            MonochromeOff.Source = ImageSource.FromStream(() => streamOff);

            assemblyName = this.GetType().Namespace + "." + "FilterMonochromeOn.png";

            var streamOn = assembly.GetManifestResourceStream(assemblyName);
            MonochromeOn.Source = ImageSource.FromStream(() => streamOn);

            assemblyName = this.GetType().Namespace + "." + "FilterMonochromeMark_pushed.png";

            var streamMark = assembly.GetManifestResourceStream(assemblyName);
            MonochromeMark.Source = ImageSource.FromStream(() => streamMark);

            MonochromeOff.State = false;
            MonochromeMark.State = false;
        }
        else if (((ctmImage)sender) == MonochromeMark)
        {
            assembly = System.Reflection.Assembly.GetExecutingAssembly();
            assemblyName = this.GetType().Namespace + "." + "FilterMonochromeOff_pushed.png";

            var streamOff = assembly.GetManifestResourceStream(assemblyName);
            MonochromeOff.Source = ImageSource.FromStream(() => streamOff);

            assemblyName = this.GetType().Namespace + "." + "FilterMonochromeOn_pushed.png";

            var streamOn = assembly.GetManifestResourceStream(assemblyName);
            MonochromeOn.Source = ImageSource.FromStream(() => streamOn);

            assemblyName = this.GetType().Namespace + "." + "FilterMonochromeMark.png";

            var streamMark = assembly.GetManifestResourceStream(assemblyName);
            MonochromeMark.Source = ImageSource.FromStream(() => streamMark);

            MonochromeOff.State = false;
            MonochromeOn.State = false;
        }
        else if (((ctmImage)sender) == MarkOn)
        {
            // The two mark buttons form a pair: the chosen one shows its plain image, and the
            // other shows its _pushed image with its State cleared.
            assembly = System.Reflection.Assembly.GetExecutingAssembly();
            assemblyName = this.GetType().Namespace + "." + "FilterMarkOff_pushed.png";

            var streamOff = assembly.GetManifestResourceStream(assemblyName);
            MarkOff.Source = ImageSource.FromStream(() => streamOff);

            assemblyName = this.GetType().Namespace + "." + "FilterMarkOn.png";

            var streamOn = assembly.GetManifestResourceStream(assemblyName);
            MarkOn.Source = ImageSource.FromStream(() => streamOn);

            MarkOff.State = false;
        }
        else if (((ctmImage)sender) == MarkOff)
        {
            assembly = System.Reflection.Assembly.GetExecutingAssembly();
            assemblyName = this.GetType().Namespace + "." + "FilterMarkOff.png";

            var streamOff = assembly.GetManifestResourceStream(assemblyName);
            MarkOff.Source = ImageSource.FromStream(() => streamOff);

            assemblyName = this.GetType().Namespace + "." + "FilterMarkOn_pushed.png";

            var streamOn = assembly.GetManifestResourceStream(assemblyName);
            MarkOn.Source = ImageSource.FromStream(() => streamOn);

            MarkOn.State = false;
        }
        else if (((ctmImage)sender) == RatingNone)
        {
            // Choosing RatingNone shows the plain Rating0 image and unchecks all five color check
            // boxes, so no color stays selected alongside none.
            assembly = System.Reflection.Assembly.GetExecutingAssembly();
            assemblyName = this.GetType().Namespace + "." + "Rating0.png";

            var streamRating = assembly.GetManifestResourceStream(assemblyName);
            RatingNone.Source = ImageSource.FromStream(() => streamRating);

            RatingOne.IsChecked = false;
            RatingTwo.IsChecked = false;
            RatingThree.IsChecked = false;
            RatingFour.IsChecked = false;
            RatingFive.IsChecked = false;
        }
        else
        {
            // Any other sender, including the lock buttons, switches RatingNone to its _pushed
            // image.
            assembly = System.Reflection.Assembly.GetExecutingAssembly();
            assemblyName = this.GetType().Namespace + "." + "Rating0_pushed.png";

            var streamRating = assembly.GetManifestResourceStream(assemblyName);
            RatingNone.Source = ImageSource.FromStream(() => streamRating);
        }

        // This check runs after the chain above, so a lock button has already changed the
        // RatingNone image there. Only the clicked lock button's image is replaced; the other
        // keeps its picture and has its State cleared.
        if (((ctmImage)sender) == Lock)
        {
            assembly = System.Reflection.Assembly.GetExecutingAssembly();
            assemblyName = this.GetType().Namespace + "." + "FilterLockOn.png";

            var streamLock = assembly.GetManifestResourceStream(assemblyName);
            Lock.Source = ImageSource.FromStream(() => streamLock);

            LockOff.State = false;
        }
        else if (((ctmImage)sender) == LockOff)
        {
            assembly = System.Reflection.Assembly.GetExecutingAssembly();
            assemblyName = this.GetType().Namespace + "." + "FilterLockOff.png";

            var streamLock = assembly.GetManifestResourceStream(assemblyName);
            LockOff.Source = ImageSource.FromStream(() => streamLock);

            Lock.State = false;
        }
    }

    /// <summary>
    /// LoadFilterSettingDialog
    /// </summary>
    public void LoadFilterDialog()
    {
        // setting Resource Image
        var assembly = System.Reflection.Assembly.GetExecutingAssembly();
        // Restores the lock pair, the RatingNone image and the five color check boxes, sets the
        // translated color labels, then hands the remaining groups to SetFilterDialogInformation.
        string assemblyName = "";
        uint stileValue;

        // 1 * 8 binds tighter than <<, so both enum constants are shifted left by 8 bits before
        // the comparison below.
        stileValue = (uint)EStarILevel.STAR_LEVEL_NONE << 1 * 8;

        var presetValue = (uint)EStarILevel.STAR_LEVEL1_SHIFT << 1 * 8;

        // Sets both lock States so exactly one is true, but loads only the selected button's
        // image.
        if (PreferenceData.mBLockIsValid == false)
        {
            assemblyName = this.GetType().Namespace + "." + "FilterLockOff.png";

            var stream = assembly.GetManifestResourceStream(assemblyName);
            LockOff.Source = ImageSource.FromStream(() => stream);

            LockOff.State = true;
            Lock.State = false;
        }
        else
        {
            assemblyName = this.GetType().Namespace + "." + "FilterLockOn.png";

            var stream = assembly.GetManifestResourceStream(assemblyName);
            Lock.Source = ImageSource.FromStream(() => stream);

            LockOff.State = false;
            Lock.State = true;
        }

        // State of Rating0
        if (stileValue == presetValue)
        {
            assemblyName = this.GetType().Namespace + "." + "Rating0_pushed.png";

            var stream = assembly.GetManifestResourceStream(assemblyName);
            RatingNone.Source = ImageSource.FromStream(() => stream);
        }
        else
        {
            assemblyName = this.GetType().Namespace + "." + "Rating0.png";

            var stream = assembly.GetManifestResourceStream(assemblyName);
            RatingNone.Source = ImageSource.FromStream(() => stream);
        }

        // Color ON/OFF
        if (PreferenceData.mDwMarkFilterRed == 0)
            RatingOne.IsChecked = false;

        else
            RatingOne.IsChecked = true;

        // As with red above, any nonzero stored flag checks the box, so values other than 1 also
        // count as on.
        if (PreferenceData.mDwMarkFilterYellow == 0)
            RatingTwo.IsChecked = false;
        else
            RatingTwo.IsChecked = true;

        if (PreferenceData.mDwMarkFilterGreen == 0)
            RatingThree.IsChecked = false;
        else
            RatingThree.IsChecked = true;

        if (PreferenceData.mDwMarkFilterBlue == 0)
            RatingFour.IsChecked = false;
        else
            RatingFour.IsChecked = true;

        if (PreferenceData.mDwMarkFilterPurple == 0)
            RatingFive.IsChecked = false;
        else
            RatingFive.IsChecked = true;

        // Each color label gets translated text and its own tint; the yellow label is drawn in
        // Orange.
        LabelRed.Text = Translation.GetText("LabelRed");
        LabelRed.TextColor = Colors.Red;
        LabelYellow.Text = Translation.GetText("LabelYellow");
        LabelYellow.TextColor = Colors.Orange;
        LabelGreen.Text = Translation.GetText("LabelGreen");
        LabelGreen.TextColor = Colors.Green;
        LabelBlue.Text = Translation.GetText("LabelBlue");
        LabelBlue.TextColor = Colors.Blue;
        LabelPurple.Text = Translation.GetText("LabelPurple");
        LabelPurple.TextColor = Colors.Purple;
        LabelNone.Text = Translation.GetText("LabelNone");
        LabelNone.TextColor = Colors.Black;


        // Set Value of Mark
        SetFilterDialogInformation();
    }

    /// <summary>
    /// Restores the monochrome, mark and file-type groups from PreferenceData. Only the selected
    /// control's State is set to true here; the other States are not touched.
    /// </summary>
    private void SetFilterDialogInformation()
    {
        var assembly = System.Reflection.Assembly.GetExecutingAssembly();
        string assemblyName = "";

        // Stored values 0, 1 and 2 select Off, On and Mark as dialogOk writes them; any other
        // value changes neither images nor States in this group.
        if (PreferenceData.mDwMarkFilterMonochrome == 0)
        {
            assemblyName = this.GetType().Namespace + "." + "FilterMonochromeOff.png";
            var streamOff = assembly.GetManifestResourceStream(assemblyName);

            MonochromeOff.Source = ImageSource.FromStream(() => streamOff);
            MonochromeOff.State = true;

            assemblyName = this.GetType().Namespace + "." + "FilterMonochromeOn_pushed.png";

            var streamOn = assembly.GetManifestResourceStream(assemblyName);
            MonochromeOn.Source = ImageSource.FromStream(() => streamOn);

            assemblyName = this.GetType().Namespace + "." + "FilterMonochromeMark_pushed.png";

            var streamMark = assembly.GetManifestResourceStream(assemblyName);
            MonochromeMark.Source = ImageSource.FromStream(() => streamMark);
        }
        else if (PreferenceData.mDwMarkFilterMonochrome == 1)
        {
            assemblyName = this.GetType().Namespace + "." + "FilterMonochromeOff_pushed.png";

            var streamOff = assembly.GetManifestResourceStream(assemblyName);
            MonochromeOff.Source = ImageSource.FromStream(() => streamOff);

            assemblyName = this.GetType().Namespace + "." + "FilterMonochromeOn.png";

            var streamOn = assembly.GetManifestResourceStream(assemblyName);
            MonochromeOn.Source = ImageSource.FromStream(() => streamOn);

            MonochromeOn.State = true;

            assemblyName = this.GetType().Namespace + "." + "FilterMonochromeMark_pushed.png";

            var streamMark = assembly.GetManifestResourceStream(assemblyName);
            MonochromeMark.Source = ImageSource.FromStream(() => streamMark);
        }
        else if (PreferenceData.mDwMarkFilterMonochrome == 2)
        {
            assemblyName = this.GetType().Namespace + "." + "FilterMonochromeOff_pushed.png";

            var streamOff = assembly.GetManifestResourceStream(assemblyName);
            MonochromeOff.Source = ImageSource.FromStream(() => streamOff);

            assemblyName = this.GetType().Namespace + "." + "FilterMonochromeOn_pushed.png";

            var streamOn = assembly.GetManifestResourceStream(assemblyName);
            MonochromeOn.Source = ImageSource.FromStream(() => streamOn);

            assemblyName = this.GetType().Namespace + "." + "FilterMonochromeMark.png";

            var streamMark = assembly.GetManifestResourceStream(assemblyName);
            MonochromeMark.Source = ImageSource.FromStream(() => streamMark);

            MonochromeMark.State = true;
        }


        // set value of Mark on/off
        if (PreferenceData.mDwMarkFilterIsUseMark == 0)
        {
            // Zero selects Mark Off; every nonzero value falls to the else branch and selects Mark
            // On.
            assemblyName = this.GetType().Namespace + "." + "FilterMarkOff.png";

            var streamOff = assembly.GetManifestResourceStream(assemblyName);
            MarkOff.Source = ImageSource.FromStream(() => streamOff);

            MarkOff.State = true;

            assemblyName = this.GetType().Namespace + "." + "FilterMarkOn_pushed.png";

            var streamOn = assembly.GetManifestResourceStream(assemblyName);
            MarkOn.Source = ImageSource.FromStream(() => streamOn);
        }
        else
        {
            assemblyName = this.GetType().Namespace + "." + "FilterMarkOff_pushed.png";

            var streamOff = assembly.GetManifestResourceStream(assemblyName);
            MarkOff.Source = ImageSource.FromStream(() => streamOff);

            assemblyName = this.GetType().Namespace + "." + "FilterMarkOn.png";

            var streamOn = assembly.GetManifestResourceStream(assemblyName);
            MarkOn.Source = ImageSource.FromStream(() => streamOn);

            MarkOn.State = true;
        }


        // File Type
        assemblyName = this.GetType().Namespace + "." + "FilterRadiobuttonNon.png";
        // All six file-type buttons are first reset to the unselected radio image, each from its
        // own stream, so a stored value outside 0–5 leaves every one unselected.
        var stream1 = assembly.GetManifestResourceStream(assemblyName);
        FileX3F.Source = ImageSource.FromStream(() => stream1);
        assemblyName = this.GetType().Namespace + "." + "FilterRadiobuttonNon.png";
        var stream2 = assembly.GetManifestResourceStream(assemblyName);
        FileTIFF.Source = ImageSource.FromStream(() => stream2);
        assemblyName = this.GetType().Namespace + "." + "FilterRadiobuttonNon.png";
        var stream3 = assembly.GetManifestResourceStream(assemblyName);
        FileDNG.Source = ImageSource.FromStream(() => stream3);
        assemblyName = this.GetType().Namespace + "." + "FilterRadiobuttonNon.png";
        var stream4 = assembly.GetManifestResourceStream(assemblyName);
        FileAVI.Source = ImageSource.FromStream(() => stream4);
        assemblyName = this.GetType().Namespace + "." + "FilterRadiobuttonNon.png";
        var stream5 = assembly.GetManifestResourceStream(assemblyName);
        FileX3I.Source = ImageSource.FromStream(() => stream5);
        assemblyName = this.GetType().Namespace + "." + "FilterRadiobuttonNon.png";
        var stream6 = assembly.GetManifestResourceStream(assemblyName);
        FileJPEG.Source = ImageSource.FromStream(() => stream6);

        // The button at the stored index, in the X3F, TIFF, DNG, AVI, X3I, JPEG order used by
        // dialogOk, is then switched to the selected image.
        if (PreferenceData.mDwMarkFilterTargetFile == 0)
        {
            assemblyName = this.GetType().Namespace + "." + "FilterRadiobutton.png";

            var stream = assembly.GetManifestResourceStream(assemblyName);
            FileX3F.Source = ImageSource.FromStream(() => stream);
        }
        else if (PreferenceData.mDwMarkFilterTargetFile == 1)
        {
            assemblyName = this.GetType().Namespace + "." + "FilterRadiobutton.png";

            var stream = assembly.GetManifestResourceStream(assemblyName);
            FileTIFF.Source = ImageSource.FromStream(() => stream);
        }
        else if (PreferenceData.mDwMarkFilterTargetFile == 2)
        {
            assemblyName = this.GetType().Namespace + "." + "FilterRadiobutton.png";

            var stream = assembly.GetManifestResourceStream(assemblyName);
            FileDNG.Source = ImageSource.FromStream(() => stream);
        }
        else if (PreferenceData.mDwMarkFilterTargetFile == 3)
        {
            assemblyName = this.GetType().Namespace + "." + "FilterRadiobutton.png";

            var stream = assembly.GetManifestResourceStream(assemblyName);
            FileAVI.Source = ImageSource.FromStream(() => stream);
        }
        else if (PreferenceData.mDwMarkFilterTargetFile == 4)
        {
            assemblyName = this.GetType().Namespace + "." + "FilterRadiobutton.png";

            var stream = assembly.GetManifestResourceStream(assemblyName);
            FileX3I.Source = ImageSource.FromStream(() => stream);
        }
        else if (PreferenceData.mDwMarkFilterTargetFile == 5)
        {
            assemblyName = this.GetType().Namespace + "." + "FilterRadiobutton.png";

            var stream = assembly.GetManifestResourceStream(assemblyName);
            FileJPEG.Source = ImageSource.FromStream(() => stream);
        }
    }

    /// <summary>
    /// Toggles the sender's background. Transparent or 0xFFF0F0F0 becomes LightGray, a background
    /// matching 0xFFD3D3D3 becomes Transparent, and any other color stays.
    /// </summary>
    private void FilterGrayOut(object sender, EventArgs e)
    {
        if (((ctmImage)sender).BackgroundColor == Colors.Transparent || ((ctmImage)sender).BackgroundColor.ToUint() == 0xFFF0F0F0)
        {
            ((ctmImage)sender).BackgroundColor = Colors.LightGray;
        }
        else if (((ctmImage)sender).BackgroundColor.ToUint() == 0xFFD3D3D3)
        {
            ((ctmImage)sender).BackgroundColor = Colors.Transparent;
        }

        // Whatever the sender, the RatingNone image follows whether the pointer is over
        // RatingNone: the _pushed image while it is, the plain one otherwise.
        if (RatingNone.IsPointerOver)
        {
            var assembly = System.Reflection.Assembly.GetExecutingAssembly();
            string assemblyName = this.GetType().Namespace + "." + "Rating0_pushed.png";

            var stream = assembly.GetManifestResourceStream(assemblyName);
            RatingNone.Source = ImageSource.FromStream(() => stream);
        }
        else
        {
            var assembly = System.Reflection.Assembly.GetExecutingAssembly();
            string assemblyName = this.GetType().Namespace + "." + "Rating0.png";

            var stream = assembly.GetManifestResourceStream(assemblyName);
            RatingNone.Source = ImageSource.FromStream(() => stream);
        }
    }
}
