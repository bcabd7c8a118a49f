/*
 * iOS slider control made of a titled slider child between minus and plus image buttons, with a
 * text field that shows the formatted value. No value text appears until Format is set, because
 * updateValueLabel returns early while format is null; ButtonType picks the button images from a
 * fixed icon folder and then refreshes the label. Plus and minus, from taps or from the RIGHT and
 * LEFT keys once KeyDown is subscribed to MainPage.KeyEvent, move the slider by Step, raise
 * SliderValueChanged and then notify Main_MAUI. Changes reported by the slider's own ValueChanged
 * only refresh the label and raise no event.
 */
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using Foundation;
using LanveNor.Common;
using LanveNor.Platform;
using LanveNor.Ui.Control;
using System;
using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;
using Microsoft.Maui.Graphics.Platform;
using System.ComponentModel.Design;

namespace LanveNor.Ui.Control;

public partial class CtmMultiSlider : ContentView
{
    /// <summary>
    /// Nine image styles: regular, plus four colours that each have a focus variant using the
    /// F-suffixed icon files.
    /// </summary>
    public enum TYPES
    {
        BUTTONS_REGULAR,
        BUTTONS_BLUE,
        BUTTONS_BLUE_FOCUS,
        BUTTONS_GREEN,
        BUTTONS_GREEN_FOCUS,
        BUTTONS_ORANGE,
        BUTTONS_ORANGE_FOCUS,
        BUTTONS_YELLOW,
        BUTTONS_YELLOW_FOCUS,
    }

    internal event EventHandler SliderValueChanged;
    /// <summary>
    /// isDragging is an int, passed through unchanged from the Dragging setter together with the
    /// slider's ReleaseId.
    /// </summary>
    internal delegate void CtmMultiSliderDraggingHandler(CtmMultiSlider slider, int id, int isDragging);
    internal event CtmMultiSliderDraggingHandler SliderDragging;

    private TYPES buttonType;
    public TYPES ButtonType
    {
        set
        {
            buttonType = value;
            updateValueLabel();
            SetupButtonImage();
        }
    }

    public EAdjustmentParameters Id { set => slider.ReleaseId = (int)value; }
    public int Den { set => slider.Den = value; }
    public bool Enabled { set => slider.SetIsValid(value); }
    /// <summary>
    /// Setting this only forwards the value, with slider.ReleaseId, to SliderDragging; with no
    /// subscriber the value is dropped.
    /// </summary>
    public int Dragging
    {
        set
        {
            if (SliderDragging != null)
            {
                SliderDragging(this, slider.ReleaseId, value);
            }
        }
    }

    public CtmMultiSlider()
    {
        InitializeComponent();
        Initialize();
    }

    /// <summary>
    /// ValueChanged is subscribed before the range is assigned, so any change raised here reaches
    /// updateValueLabel, which returns at once because format is still null.
    /// </summary>
    private void Initialize()
    {
        btnPlus.EnabledBorderColor = Colors.Transparent;
        btnPlus.OverBorderColor = Colors.Transparent;
        // Only btnPlus shows a border, and only a white one while pressed; every other state of
        // both buttons is transparent.
        btnPlus.PressedBorderColor = Colors.White;
        btnPlus.DisabledBorderColor = Colors.Transparent;
        btnPlus.SelectedBorderColor = Colors.Transparent;

        btnMinus.EnabledBorderColor = Colors.Transparent;
        btnMinus.OverBorderColor = Colors.Transparent;
        btnMinus.PressedBorderColor = Colors.Transparent;
        btnMinus.DisabledBorderColor = Colors.Transparent;
        btnMinus.SelectedBorderColor = Colors.Transparent;

        slider.ValueChanged += ValueChanged;
        slider.Minimum = 0;
        slider.Maximum = 100;
        slider.Value = 0;

        btnPlus.IsEnabled = true;
        btnPlus.IsVisible = true;

        btnMinus.IsEnabled = true;
        btnMinus.IsVisible = true;
    }
    /// <summary>
    /// Only forwards to Main_MAUI.ButtonActivated; the slider value is not touched.
    /// </summary>
    public void HandleChildSliderMouseDown(object sender, EventArgs e)
    {
        Main_MAUI.ButtonActivated();

    }


    void OnHandlerChanged(object sender, EventArgs evt)
    {
        // Keeps at most one KeyDown subscription, and drops it while the control has no handler.
        MainPage.KeyEvent -= KeyDown;
        if (Handler != null)
            MainPage.KeyEvent += KeyDown;
    }

    /// <summary>
    /// Removing before adding keeps KeyDown subscribed just once, even if this runs repeatedly.
    /// </summary>
    public void AwakeFromNib()
    {
        MainPage.KeyEvent -= KeyDown;
        MainPage.KeyEvent += KeyDown;
    }

    protected void Dispose(bool disposing)
    {
        if (disposing)
        {

        }
    }

    public void sliderEnabled(bool enable)
    {

    }

    public bool EnabledDraggingEvent { set => slider.IsSliderDragging = value; }
    public string Title { set => textFiledTitle.Text = value; }
    public string ToolTip { set { } }

    /// <summary>
    /// Same style-to-file mapping as SetupButtonImage, but with a prefix from the caller and a null
    /// check on each button; the prefix is joined by plain concatenation, so it needs its trailing
    /// separator.
    /// </summary>
    public void setImage(string path)
    {
        if (buttonType == TYPES.BUTTONS_BLUE)
        {
            if (btnMinus != null)
                btnMinus.Source = ImageSource.FromFile(path + "WideAdjst_Neg_Up_1.png");
            if (btnPlus != null)
                btnPlus.Source = ImageSource.FromFile(path + "WideAdjst_Plus_Up_1.png");
        }
        else if (buttonType == TYPES.BUTTONS_BLUE_FOCUS)
        {
            if (btnMinus != null)
                btnMinus.Source = ImageSource.FromFile(path + "WideAdjstF_Neg_Up_1.png");
            if (btnPlus != null)
                btnPlus.Source = ImageSource.FromFile(path + "WideAdjstF_Plus_Up_1.png");
        }
        else if (buttonType == TYPES.BUTTONS_GREEN)
        {
            if (btnMinus != null)
                btnMinus.Source = ImageSource.FromFile(path + "ColorConstrastAdjst_Neg_Up_1.png");
            if (btnPlus != null)
                btnPlus.Source = ImageSource.FromFile(path + "ColorConstrastAdjst_Plus_Up_1.png");
        }
        else if (buttonType == TYPES.BUTTONS_GREEN_FOCUS)
        {
            if (btnMinus != null)
                btnMinus.Source = ImageSource.FromFile(path + "ColorConstrastAdjstF_Neg_Up_1.png");
            if (btnPlus != null)
                btnPlus.Source = ImageSource.FromFile(path + "ColorConstrastAdjstF_Plus_Up_1.png");
        }
        else if (buttonType == TYPES.BUTTONS_ORANGE)
        {
            if (btnMinus != null)
                btnMinus.Source = ImageSource.FromFile(path + "HorontalAll_Neg_Up_1.png");
            if (btnPlus != null)
                btnPlus.Source = ImageSource.FromFile(path + "HorontalAll_Plus_Up_1.png");
        }
        else if (buttonType == TYPES.BUTTONS_ORANGE_FOCUS)
        {
            if (btnMinus != null)
                btnMinus.Source = ImageSource.FromFile(path + "HorontalAllF_Neg_Up_1.png");
            if (btnPlus != null)
                btnPlus.Source = ImageSource.FromFile(path + "HorontalAllF_Plus_Up_1.png");
        }
        else if (buttonType == TYPES.BUTTONS_YELLOW)
        {
            if (btnMinus != null)
                btnMinus.Source = ImageSource.FromFile(path + "ColorBalanceAdjst_Neg_Up_1.png");
            if (btnPlus != null)
                btnPlus.Source = ImageSource.FromFile(path + "ColorBalanceAdjst_Plus_Up_1.png");
        }
        else if (buttonType == TYPES.BUTTONS_YELLOW_FOCUS)
        {
            if (btnMinus != null)
                btnMinus.Source = ImageSource.FromFile(path + "ColorBalanceAdjstF_Neg_Up_1.png");
            if (btnPlus != null)
                btnPlus.Source = ImageSource.FromFile(path + "ColorBalanceAdjstF_Plus_Up_1.png");
        }
        else
        {
            if (btnMinus != null)
                btnMinus.Source = ImageSource.FromFile(path + "RegAdjst_Neg_Up_1.png");
            if (btnPlus != null)
                btnPlus.Source = ImageSource.FromFile(path + "RegAdjst_Plus_Up_1.png");
        }
    }

    public int IntValue { set => slider.Value = value; }
    public int MinValue { set => slider.Minimum = value; }
    public int MaxValue { set => slider.Maximum = value; }

    /// <summary>
    /// Puts "*" in front of the value text only when bEnable is true, the title is set, path +
    /// "_Horiz_Well_Image.jpg" exists and the range starts at 0 with a positive maximum. A second
    /// call before the label is rebuilt adds another star ("5" becomes "**5"); an exception leaves
    /// the text as it was.
    /// </summary>
    public void SetEnableLimitValueMin(string path, bool bEnable, float fVal = 0)
    {
        try
        {
            string file = path + "_Horiz_Well_Image.jpg";
            if (bEnable && (textFiledTitle.Text != null) && File.Exists(file))
            {
                if ((slider.Minimum == 0) && (slider.Maximum > 0))
                {
                    textFiledValue.Text = "*" + textFiledValue.Text;
                }
            }
        }
        catch
        {
        }
    }

    public void SetValues(int max, int min, int step)
    {
        // Maximum is set before Minimum.
        slider.Maximum = max;
        slider.Minimum = min;
        // Step is the amount the plus and minus handlers add or subtract on each press.
        slider.Step = step;
    }

    public int TickMarksCount { set => slider.TicksFrequency = value; }
    public bool bUseValueLabel { set { } }


    string format;
    CultureInfo ci;
    /// <summary>
    /// Changing the format does not redraw the value text; that waits for the next ButtonType
    /// assignment, slider change or button press.
    /// </summary>
    public string Format
    {
        set
        {
            format = value;
            // "##0" is collapsed to "0" in the stored format, while the decimal-place search below
            // runs on the raw value.
            format = Regex.Replace(format, @"##0", "0");

            // Looks for one optional digit right after "h" and any one character, so "h.2" yields
            // "2".
            Regex r = new Regex("(?<=h.)[0-9]?");
            Match mh = r.Match(value);

            int iPlace = 0;

            if (isRadio)
            {
                if (mh.Success)
                {
                    iPlace = int.Parse(mh.Value);

                    float ftpc = 1.0f;
                    int i;

                    for (i = 0; i < iPlace; i++)
                    {
                        ftpc *= 10;
                    }

                    // Factor becomes Den × 10^places: Den 5 with two places gives 500.
                    slider.Factor = slider.Den * ftpc;
                }
            }
            else
            {
                if (mh.Success)
                {
                    iPlace = int.Parse(mh.Value);
                }
                ci = new CultureInfo("en-US");

                if (iPlace >= 1)
                {
                    // Two places append "0.00"; zero places or no match leave the collapsed format
                    // as it is.
                    format += "0." + new string('0', (iPlace));
                }
            }
        }
    }

    /// <summary>
    /// Uses a fixed folder and no null checks, so it relies on InitializeComponent having created
    /// btnMinus and btnPlus; BUTTONS_REGULAR, and any value outside the listed styles, falls to the
    /// RegAdjst pair.
    /// </summary>
    private void SetupButtonImage()
    {
        var path = "ResourceHub/Icons/Compact/";

        if (buttonType == TYPES.BUTTONS_BLUE)
        {
            btnMinus.Source = ImageSource.FromFile(path + "WideAdjst_Neg_Up_1.png");
            btnPlus.Source = ImageSource.FromFile(path + "WideAdjst_Plus_Up_1.png");
        }
        else if (buttonType == TYPES.BUTTONS_BLUE_FOCUS)
        {
            btnMinus.Source = ImageSource.FromFile(path + "WideAdjstF_Neg_Up_1.png");
            btnPlus.Source = ImageSource.FromFile(path + "WideAdjstF_Plus_Up_1.png");
        }
        else if (buttonType == TYPES.BUTTONS_GREEN)
        {
            btnMinus.Source = ImageSource.FromFile(path + "ColorConstrastAdjst_Neg_Up_1.png");
            btnPlus.Source = ImageSource.FromFile(path + "ColorConstrastAdjst_Plus_Up_1.png");
        }
        else if (buttonType == TYPES.BUTTONS_GREEN_FOCUS)
        {
            btnMinus.Source = ImageSource.FromFile(path + "ColorConstrastAdjstF_Neg_Up_1.png");
            btnPlus.Source = ImageSource.FromFile(path + "ColorConstrastAdjstF_Plus_Up_1.png");
        }
        else if (buttonType == TYPES.BUTTONS_ORANGE)
        {
            btnMinus.Source = ImageSource.FromFile(path + "HorontalAll_Neg_Up_1.png");
            btnPlus.Source = ImageSource.FromFile(path + "HorontalAll_Plus_Up_1.png");
        }
        else if (buttonType == TYPES.BUTTONS_ORANGE_FOCUS)
        {
            btnMinus.Source = ImageSource.FromFile(path + "HorontalAllF_Neg_Up_1.png");
            btnPlus.Source = ImageSource.FromFile(path + "HorontalAllF_Plus_Up_1.png");
        }
        else if (buttonType == TYPES.BUTTONS_YELLOW)
        {
            btnMinus.Source = ImageSource.FromFile(path + "ColorBalanceAdjst_Neg_Up_1.png");
            btnPlus.Source = ImageSource.FromFile(path + "ColorBalanceAdjst_Plus_Up_1.png");
        }
        else if (buttonType == TYPES.BUTTONS_YELLOW_FOCUS)
        {
            btnMinus.Source = ImageSource.FromFile(path + "ColorBalanceAdjstF_Neg_Up_1.png");
            btnPlus.Source = ImageSource.FromFile(path + "ColorBalanceAdjstF_Plus_Up_1.png");
        }
        else
        {
            btnMinus.Source = ImageSource.FromFile(path + "RegAdjst_Neg_Up_1.png");
            btnPlus.Source = ImageSource.FromFile(path + "RegAdjst_Plus_Up_1.png");
        }
    }


    /// <summary>
    /// Chooses integer rounding in updateValueLabel and Factor scaling in Format; it starts false.
    /// </summary>
    bool isRadio = false;
    private void updateValueLabel()
    {
        if (format == null)
            return;

        float fVal;
        string val;

        if (isRadio)
        {
            fVal = slider.Value;
            // Rounds by adding 0.5 and truncating toward zero: 2.5 gives 3, but -2.5 gives -2.
            val = ((int)(fVal + 0.5)).ToString();
        }
        else
        {
            fVal = slider.Value;
            // Formats with the current culture, which is why each suffix branch below turns a
            // decimal comma into a dot before parsing or display.
            val = fVal.ToString(format);
        }

        // Branches are tested in order, so a format containing both " C" and " N" only gets the
        // Celsius suffix; for example "21,5" becomes "21.5°C".
        if (format.Contains(" C"))
        {
            if (val.Contains(","))
                val = val.Replace(",", ".");

            val += "°C";
        }
        else if (format.Contains(" N") || format.Contains("anchve"))
        {
            // For " N" and "anchve" formats, whole numbers get an explicit sign and at least two
            // digits.
            if (val.Contains(","))
                val = val.Replace(",", ".");

            // A decimal string such as "1.5" parses as a number and keeps its own text.
            double dLocal = double.Parse(val, CultureInfo.InvariantCulture);
            if (val.Contains("."))
            {

            }
            else
            {
                // Positive whole numbers: 5 becomes "+05" and 12 becomes "+12".
                if (dLocal > 0)
                {
                    if (dLocal > 0 && dLocal < 10)
                        val = "+0" + val;
                    else
                        val = "+" + val;
                }
                else if (dLocal == 0)
                {
                    if (dLocal >= -9 && dLocal <= -1)
                        val = "-0" + Math.Abs(dLocal);
                    else if (dLocal == 0)
                    {
                        // Zero keeps the sign of its text: "-0" becomes "-00" and "0" becomes
                        // "+00".
                        if (val[0] == '-')
                            val = "-00";
                        else
                            val = "+00";
                    }
                }
                else if (dLocal < 0)
                {
                    // -3 becomes "-03"; -10 and below keep their text.
                    if (dLocal >= -9 && dLocal <= -1)
                        val = "-0" + Math.Abs(dLocal);
                }
            }
        }
        else if (format.Contains(" u"))
        {
            // Rebuilds the text from the parsed number in invariant form with an explicit sign, so
            // trailing zeros are lost: "1.50" becomes "+1.5" and "-0.00" becomes "0".
            if (val.Contains(","))
                val = val.Replace(",", ".");

            double dLocal = double.Parse(val, CultureInfo.InvariantCulture);
            if (dLocal > 0)
            {
                val = "+" + Math.Abs(dLocal).ToString(CultureInfo.InvariantCulture);
            }
            else if (dLocal == 0)
            {
                val = Math.Abs(dLocal).ToString(CultureInfo.InvariantCulture);
            }
            else if (dLocal < 0)
            {
                val = "-" + Math.Abs(dLocal).ToString(CultureInfo.InvariantCulture);
            }
        }
        else if (format.Contains("PHASE"))
        {
            // Pads values strictly between 0 and 10 with one leading zero: "5" gives "05" and
            // "2.5" gives "02.5".
            if (val.Contains(","))
                val = val.Replace(",", ".");

            double dLocal = double.Parse(val, CultureInfo.InvariantCulture);
            if (dLocal > 0 && dLocal < 10)
                val = "0" + val;

        }

        textFiledValue.Text = val;
    }

    /// <summary>
    /// Refreshes the label before raising SliderValueChanged, so the text is already current when
    /// listeners run.
    /// </summary>
    private void HandleButtonActivated(object sender, EventArgs e)
    {
        updateValueLabel();
        SliderValueChanged?.Invoke(this, null);
    }
    /// <summary>
    /// Handles the slider's own ValueChanged by refreshing the text only; unlike the button
    /// handlers, it raises no SliderValueChanged.
    /// </summary>
    public void ValueChanged(object sender, EventArgs evt)
    {
        updateValueLabel();
    }

    private void HandleButtonActivatedPlus(object sender, EventArgs e)
    {
        // Any clamping to the range is left to the slider, and the event is raised even if the
        // value did not move.
        slider.Value += slider.Step;
        if (SliderValueChanged != null)
            SliderValueChanged(this, null);

        // Main_MAUI is notified after the local listeners, followed by KeyAction and
        // AnimatorSetup.
        Main_MAUI.ButtonActivatedPlus(slider);
        Main_MAUI.KeyAction = true;
        Main_MAUI.AnimatorSetup();
    }
    private void HandleButtonActivatedMinus(object sender, EventArgs e)
    {
        slider.Value -= slider.Step;
        if (SliderValueChanged != null)
            SliderValueChanged(this, null);

        Main_MAUI.ButtonActivatedMinus(slider);
        Main_MAUI.KeyAction = true;
        Main_MAUI.AnimatorSetup();
    }

    private NSTimer timerNew;
    /// <summary>
    /// RIGHT steps up and LEFT steps down, and each sets ret to true to mark the key as used; NONE
    /// and every other key leave ret untouched.
    /// </summary>
    public void KeyDown(object sender, KeyEventArgs evt, ref bool ret)
    {
        SetReviewWindowKeyProcess(false);

        switch (evt.Key)
        {
            case KeyEventKey.RIGHT:
                ret = true;
                HandleButtonActivatedPlus(null, null);
                break;

            case KeyEventKey.LEFT:
                ret = true;
                HandleButtonActivatedMinus(null, null);
                break;

            case KeyEventKey.NONE:
                break;
        }
    }

    int presetTimerCount;
    public void KeyPressed(KeyEventArgs evt)
    {
    }

    /// <summary>
    /// Does nothing while timerNew is null; after Invalidate the reference is kept, so a later call
    /// invalidates the same timer again.
    /// </summary>
    public void InvalidatePressTimer()
    {
        if (timerNew != null)
        {
            timerNew.Invalidate();
        }
    }

    /// <summary>
    /// Record which arrow began the current press: RIGHT sets releaseKeyDown, LEFT sets
    /// releaseKeyUp, and PressesEnded clears both.
    /// </summary>
    bool releaseKeyDown = false;
    bool releaseKeyUp = false;
    private void PressesBegan(object sender, KeyEventArgs evt, ref bool ret)
    {
        // Both flags are cleared first, so at most one of them is set after a press begins.
        releaseKeyDown = false;
        releaseKeyUp = false;

        switch (evt.Key)
        {
            case KeyEventKey.RIGHT:
                releaseKeyDown = true;
                ret = true;
                HandleButtonActivatedPlus(this, evt);
                break;

            case KeyEventKey.LEFT:
                releaseKeyUp = true;
                ret = true;
                HandleButtonActivatedMinus(this, evt);
                break;

            case KeyEventKey.NONE:
                break;
        }
    }


    private void PressesEnded(object sender, KeyEventArgs evt, ref bool ret)
    {
        releaseKeyDown = false;
        releaseKeyUp = false;
    }

    void SetReviewWindowKeyProcess(bool bProcess)
    {
    }
}
