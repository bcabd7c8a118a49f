/*
 * Drives a color-adjustment panel whose picker rectangle, gain labels, reset button and dropper
 * button show and edit the red, green and blue gains of the review window chosen by usWindowID.
 * CapabilityData supplies each channel's maximum. AdjustParams divides incoming gains by those
 * maxima to get fractions for ctmColorRect, and finished drags are scaled back and raised through
 * AdjustParamChanged. Both inputs are buffered until OnHandlerChanged marks the native view ready,
 * then replayed capability first so the maxima exist before gains are divided by them. A
 * per-window remembered color lets a custom white balance survive a switch into K111 mode and
 * back.
 */
namespace LanveNor.Ui.UiParts;

using LanveNor.Common;
using LanveNor.Main.MainProcess;
using LanveNor.Manager.ImageProcessingManager;
using LanveNor.Ui.Common;
using LanveNor.Ui.Control;
using LanveNor.Ui.Forms;
using System.Text;
using UIKit;


public partial class ColorAdjustCtrl : ContentView
{
	/// <summary>
	/// bMouseUp is false for a key press and true for a key release, as raised by KeyDown and
	/// KeyRelease.
	/// </summary>
	public delegate void KeyPointChangeHandler(NSUtility.enumKeyDirection keyDirection, bool bMouseUp);

	/// <summary>
	/// Gates notifyAdjustParam: AdjustParams clears it while it pushes values into ctmColorRect, so
	/// color changes made then are not echoed back as user edits.
	/// </summary>
	private bool m_bInitialized;
	private EAdjustmentParameters m_id;
	/// <summary>
	/// Channel maxima from CapabilityData; gains are divided by them to get 0-to-1 fractions and
	/// fractions are multiplied by them to get gains back.
	/// </summary>
	private ushort m_usColorAdjustRedMax;
	private ushort m_usColorAdjustGreenMax;
	private ushort m_usColorAdjustBlueMax;
	private bool m_bInitializedAwakeFromNib;
	/// <summary>
	/// One slot per review window, sized in Initialize; it holds the color remembered when a custom
	/// white balance is overridden by K111 mode, and nPrevColorValid marks filled slots.
	/// </summary>
	private FColorFloat[] nPrevColor;
	private bool[] nPrevColorValid;
	/// <summary>
	/// Original label colors, captured the first time Enable(false) greys the labels and put back
	/// by Enable(true); defColor1 is for static labels and defColor2 is for the value labels.
	/// </summary>
	private Color defColor1;
	private Color defColor2;
	private EmFilterMode m_eFilterMode;
	private EmFilterMode m_eLastFilterMode;
	/// <summary>
	/// Set once OnHandlerChanged has run; before that, CapabilityData and AdjustParams only store
	/// copies.
	/// </summary>
	private bool bHandlerChanged;
	private bool m_bPickerValid;
	private bool m_bLoupeLockActive;
	private ClassDllCapabilityData tmpCapaData;
	private ClassAdjustmentParameters tmpAdjParam;

	internal event KeyPointChangeHandler KeyPointChanged;
	internal event AdjustParamChangedEventHandler AdjustParamChanged;

	public int usWindowID
	{
		set
		{
			// Converts the 1-based window ID into the array index, so ID 1 uses slot 0; until it
			// is set, the index stays -1 and checkIdx fails.
			m_iWindowIdx = value - 1;
		}
	}

    private bool checkIdx()
    {
        // Valid only for an index inside the per-window arrays; otherwise the filter-mode
        // properties and the remembered-color logic do nothing.
        return ((0 <= m_iWindowIdx) && (m_iWindowIdx < nPrevColor.Length));
    }

    public void clearPrevColor()
    {
        if (checkIdx())
        {
            nPrevColorValid[m_iWindowIdx] = false;
        }
    }

    public EmFilterMode eFilterMode
    {
		get
        {
            // With no valid window index the getter returns 0 and the setter discards the value.
            return checkIdx() ? m_eFilterMode : 0;
		}
        set
        {
            if (checkIdx())
            {
                m_eFilterMode = value;
            }
		}
	}

	public EmFilterMode eLastFilterMode
	{
		get
		{
            return checkIdx() ? m_eLastFilterMode : 0;
		}
        set
        {
            if (checkIdx())
            {
                m_eLastFilterMode = value;
            }
		}
	}

	private bool IsCustomMode()
	{
		// True only when the previous mode was auto or custom and the current mode is custom;
		// AdjustParams copies eFilterMode into eLastFilterMode at its end, so "previous" means the
		// mode at the last call.
		return ((eLastFilterMode == EmFilterMode.E_FILTER_WB_MODE_AWB ||
			eLastFilterMode == EmFilterMode.E_FILTER_WB_MODE_CUSTOM) &&         // 以前：auto/custom
			(eFilterMode == EmFilterMode.E_FILTER_WB_MODE_CUSTOM));       // 今回：custom
	}

	public EAdjustmentParameters Id
	{
		get { return m_id; }
		private set { m_id = value; }
	}

	private string m_InitialValue = "0.0";
	private string m_InitialValue2 = "0.00";

	private int m_iWindowIdx = -1;
	private bool m_bEnable = true;

	public ColorAdjustCtrl()
	{
        InitializeComponent();

        Initialize();

        m_bInitializedAwakeFromNib = false;
		// The app delegate supplies the button-image helpers and, elsewhere, the active review
		// window.
		var aDelegate = UIApplication.SharedApplication.Delegate as AppDelegate;

		//btnDropper( on/off )
        aDelegate.SetupButtonImage(btnDropper, "graybal_off_stay.png", "graybal_off_rollover.png", "graybal_on_stay.png", "graybal_off_unactive.png");
        aDelegate.SetupButtonImageOn(btnDropper, "graybal_on_stay.png", "graybal_on_rollover.png", "graybal_off_stay.png");

        //btnReset
        aDelegate.SetupButtonImage(btnReset, "universal_btn_stay108.png", "universal_btn_rollover108.png", "universal_btn_click108.png", "");

        ctmColorRect.HandleColorValueChange += new EventHandler(HandleColorChanged);
		ctmColorRect.Enabled = true;
		btnReset.Activated += HandleButtonReset;
		btnDropper.Activated += HandleButtonPicker;
		ctmColorRect.ResetColImage();

		// Labels start at "0.0" and "0.00" until the first color change.
		resetValue();
		// [RD側]ポインター位置の初期化
		ctmColorRect.PointImageView = colPointImage;
		// Places the pointer image at its starting point inside the rectangle, then copies its
		// frame into the absolute layout so it appears there.
		ctmColorRect.PointImageView.SetPointImageLocation(120.0, 84.0);
        AbsLayout.SetLayoutBounds(colPointImage, colPointImage.Frame);
		ctmColorRect.HandleMouseDownRect += this.HandleActiveColorAdjust;

		lblCMY.IsVisible = false;
		
		// Arrow-key directions raised by KeyDown and KeyRelease reach the rectangle through this
		// event.
		this.KeyPointChanged += ctmColorRect.EventKeyDownPointChange;
		//clickイベント登録
        HandlerBox.MouseDown += ctmColorRect.MouseDown;
        HandlerBox.MouseUp += ctmColorRect.MouseUp;
        HandlerBox.MouseDrag += ctmColorRect.MouseDrag;
        HandlerBox.KeyPressed += KeyDown;
        HandlerBox.KeyReleased += KeyRelease;

    }

    private void Initialize()
    {
        m_usColorAdjustRedMax = 0;
        m_usColorAdjustGreenMax = 0;
        m_usColorAdjustBlueMax = 0;

        // Array sizes follow the number of review windows at construction time, which bounds the
        // valid usWindowID values.
        ReviewWindowInfoItem[] nList = MainProcess.getInstance().reviewWindowInfoManagement.reviewWindowInfoItemArray;

        nPrevColor = new FColorFloat[nList.Length];
        nPrevColorValid = new bool[nList.Length];
        lblA.TextColor = Colors.White;
        lblA.FontFamily = UIFont.SystemFontOfSize(UIFont.SmallSystemFontSize).FamilyName;
        lblA.FontSize = UIFont.SmallSystemFontSize;
        lblB.TextColor = Colors.White;
        lblB.FontFamily = UIFont.SystemFontOfSize(UIFont.SmallSystemFontSize).FamilyName;
        lblB.FontSize = UIFont.SmallSystemFontSize;
        lblG.TextColor = Colors.White;
        lblG.FontFamily = UIFont.SystemFontOfSize(UIFont.SmallSystemFontSize).FamilyName;
        lblG.FontSize = UIFont.SmallSystemFontSize;
        lblM.TextColor = Colors.White;
        lblM.FontFamily = UIFont.SystemFontOfSize(UIFont.SmallSystemFontSize).FamilyName;
        lblM.FontSize = UIFont.SmallSystemFontSize;
    }
    public void KeyDown(object sender, KeyEventArgs evt, ref bool ret)
    {
        // Keys that do not map to a direction report ret = false so the key is left unhandled;
        // other keys move the pointer.
        NSUtility.enumKeyDirection keyDirection = NSUtility.checkButtonDownDirection(evt.KeyCode, evt.ModifierFlags);
        if (keyDirection == NSUtility.enumKeyDirection.NON_KEYUP)
        {
            ret = false;
            return;
        }
        this.KeyPointChanged?.Invoke(keyDirection, false);
    }

    public void KeyRelease(object sender, KeyEventArgs evt, ref bool ret)
    {
        NSUtility.enumKeyDirection keyDirection = NSUtility.checkButtonDownDirection(evt.KeyCode, evt.ModifierFlags);
        if (keyDirection == NSUtility.enumKeyDirection.NON_KEYUP)
        {
            ret = false;
            return;
        }
        // Same mapping as KeyDown, but the release is signalled with bMouseUp = true.
        this.KeyPointChanged?.Invoke(keyDirection, true);
    }

    public void HandleActiveColorAdjust(object sender, System.EventArgs e)
    {
        ((AppDelegate)UIApplication.SharedApplication.Delegate).LastTouchedView = (HandlerBox.Handler.PlatformView as UIView);
    }

	public void OnHandlerChanged(object sender, EventArgs evt)
	{
		// The order matters: capability data must be applied before adjustment parameters, because
		// AdjustParams divides by the channel maxima it sets.
		AwakeFromNib();
        bHandlerChanged = true;

        if (tmpCapaData != null)
        {
            CapabilityData(tmpCapaData);
            tmpCapaData = null;
        }
        if (tmpAdjParam != null)
        {
            AdjustParams(tmpAdjParam);
            tmpAdjParam = null;
        }
    }

	public void AwakeFromNib()
	{
        // Resource text is reapplied to the native subviews on every call; the flags below change
        // only on the first.
        NSUtility.SetupResourceTxt((AbsLayout.Handler.PlatformView as UIView).Subviews);

        if (m_bInitializedAwakeFromNib)
        {
            return;
        }
        m_bInitialized = false;
        m_bInitializedAwakeFromNib = true;
	}

	protected void Dispose(bool disposing)
	{
		// Removing a newly created delegate still detaches the handler, because delegate equality
		// compares target and method.
		ctmColorRect.HandleColorValueChange -= new EventHandler(HandleColorChanged);
		btnReset.Activated -= HandleButtonReset;
		btnDropper.Activated -= HandleButtonPicker;
		this.KeyPointChanged -= ctmColorRect.EventKeyDownPointChange;

		ctmColorRect.HandleMouseDownRect -= HandleActiveColorAdjust;

		//clickイベント解除
        HandlerBox.MouseDown -= ctmColorRect.MouseDown;
        HandlerBox.MouseUp -= ctmColorRect.MouseUp;
        HandlerBox.MouseDrag -= ctmColorRect.MouseDrag;
        HandlerBox.KeyPressed -= KeyDown;
        HandlerBox.KeyReleased -= KeyRelease;
    }

	public bool BatchDisplay
	{
        private get
        {
            // Batch display is represented only by hiding the dropper button, so getter and setter
            // mirror its visibility.
            return this.btnDropper.IsVisible == false;
        }
		set
        {
            this.btnDropper.IsVisible = value == false;
        }
	}

	public bool LoupeLockActive
	{
        private get
        {
            return m_bLoupeLockActive;
        }
        set
        {
			// The picker button is recomputed only when the lock state actually changes.
			if (m_bLoupeLockActive != value)
			{
                m_bLoupeLockActive = value;
                this.updatePickerBtn();
            }
        }
    }

    protected void updatePickerBtn()
	{
		// The dropper is usable only when the capability allows the picker, the loupe lock is off
		// and the panel is enabled.
		this.btnDropper.Enabled = this.m_bPickerValid && !this.LoupeLockActive && this.m_bEnable;
	}

    public void CapabilityData(ClassDllCapabilityData value)
    {
        if (bHandlerChanged == false)
        {
            // Before the handler is ready, only a copy is kept for OnHandlerChanged to apply.
            tmpCapaData = new ClassDllCapabilityData();
            value.Copy(ref tmpCapaData);
            return;
        }
        m_usColorAdjustRedMax = value.usColorAdjustRedMax;
        m_usColorAdjustGreenMax = value.usColorAdjustGreenMax;
        m_usColorAdjustBlueMax = value.usColorAdjustBlueMax;
        this.m_bPickerValid = value.IsSpecialUiColorAdjust();
        this.updatePickerBtn();
        // A copy is kept after applying too, so a later OnHandlerChanged replays the latest
        // capability.
        tmpCapaData = new ClassDllCapabilityData();
        value.Copy(ref tmpCapaData);
    }

	public bool AdjustParams(ClassAdjustmentParameters value)
    {
        if (bHandlerChanged == false)
        {
            tmpAdjParam = new ClassAdjustmentParameters();
            value.copy(ref tmpAdjParam);
            // Buffered calls report success even though nothing is applied yet.
            return true;
        }
        bool ret = false;
        m_bInitialized = false;

        try
        {
            // All three gain fields must be present; otherwise the rectangle is disabled and ret
            // stays false.
            if (SetAdjustmentParameters.IsFieldPresentsOrg(value, EAdjustmentParameters.E_ADJ_COLOR_ADJUST_RED_GAIN)
                    && SetAdjustmentParameters.IsFieldPresentsOrg(value, EAdjustmentParameters.E_ADJ_COLOR_ADJUST_GREEN_GAIN)
                    && SetAdjustmentParameters.IsFieldPresentsOrg(value, EAdjustmentParameters.E_ADJ_COLOR_ADJUST_BLUE_GAIN))
            {
                ctmColorRect.Enabled = this.m_bEnable;

                bool doingAdjust = true;

                if (checkIdx())
                {
                    // K111 mode forces the color to white and disables the panel; if a custom
                    // color was showing and nothing is remembered yet, it is saved first so it can
                    // be restored later.
                    if (value.eColorMode == EColorMode.E_COLOR_K111)
                    {
                        // K111の場合(モード変更)
                        if (nPrevColorValid[m_iWindowIdx] == false)
                        {
                            // 記憶しているカラーがない場合
                            if (IsCustomMode())  // カスタムの場合は記憶
                            {
                                nPrevColor[m_iWindowIdx] = new FColorFloat(ctmColorRect.RGB.R, ctmColorRect.RGB.G, ctmColorRect.RGB.B);
                                nPrevColorValid[m_iWindowIdx] = true;
                                m_bInitialized = true;
                            }
                        }

                        // K111なのでカラーを白色にする
                        ctmColorRect.ResetColImage();
                        FColorFloat newColor = new FColorFloat();
                        newColor.R = 1.0;
                        newColor.G = 1.0;
                        newColor.B = 1.0;
                        ctmColorRect.UpdateFromGBAMgains(newColor, true);

                        Enable(false);
                        doingAdjust = false;
                    }
                    else if (nPrevColorValid[m_iWindowIdx] == true)
                    {
                        // 記憶しているカラーがある場合
                        if (IsCustomMode())  // もともとカスタムの場合
                        {
                            // 記憶しているカラーと現在カラーが異なる場合表示を記憶カラーに更新
                            if (!ctmColorRect.RGB.roundValueCompareTo(nPrevColor[m_iWindowIdx], 0.025))
                            {
                                m_bInitialized = true;
                                ctmColorRect.UpdateFromGBAMgains(nPrevColor[m_iWindowIdx], true);
                            }
                            this.clearPrevColor();
                            doingAdjust = false;
                        }

                        Enable(true);
                    }
                    else
                    {
                        //通常の有効化
                        Enable(true);
                    }
                }

                if (doingAdjust)
                {
                    // The current fractions are scaled back and truncated before comparing, so the
                    // rectangle is redrawn only when a gain really differs; for example, with a
                    // maximum of 200, an incoming red of 100 becomes 0.5.
                    if ((value.usColorAdjustRed != ((ushort)(ctmColorRect.RGB.R * m_usColorAdjustRedMax)))
                            || (value.usColorAdjustGreen != ((ushort)(ctmColorRect.RGB.G * m_usColorAdjustGreenMax)))
                            || (value.usColorAdjustBlue != ((ushort)(ctmColorRect.RGB.B * m_usColorAdjustBlueMax))))
                    {
                        FColorFloat newColor = new FColorFloat();
                        newColor.R = (float)value.usColorAdjustRed / m_usColorAdjustRedMax;
                        newColor.G = (float)value.usColorAdjustGreen / m_usColorAdjustGreenMax;
                        newColor.B = (float)value.usColorAdjustBlue / m_usColorAdjustBlueMax;
                        ctmColorRect.ResetColImage();
                        ctmColorRect.UpdateFromGBAMgains(newColor, true);
                    }
                }

                // Outgoing notifications are always tagged with the blue-gain identifier.
                this.Id = EAdjustmentParameters.E_ADJ_COLOR_ADJUST_BLUE_GAIN;

                ret = true;
            }
            else
            {
                ctmColorRect.Enabled = false;
            }
            // Stores the current mode so the next call's IsCustomMode sees it as the previous one.
            this.eLastFilterMode = this.eFilterMode;
        }
        catch (Exception)
        {
            // On an exception the method returns without storing the copy or setting
            // m_bInitialized again, so notifications stay suppressed until a later call succeeds.
            return false;
        }

        tmpAdjParam = new ClassAdjustmentParameters();
        value.copy(ref tmpAdjParam);
        this.m_bInitialized = true;
        return ret;
    }

    public void UpdatedPickerMode(E_SELF_ADJ newMode)
	{
		// The dropper shows pressed only while the self-adjust mode is color gain picking.
		btnDropper.State = (newMode == E_SELF_ADJ.E_SELF_ADJ_COLOR_GET_GAIN);
	}

	private void notifyAdjustParam()
    {
        // Nothing is raised with no listeners or while AdjustParams is applying values.
        if (AdjustParamChanged != null && m_bInitialized)
        {
            AdustPalette.AdjustChangeParam eventArgs = new AdustPalette.AdjustChangeParam();
            // Fractions are scaled by the channel maxima and truncated; 0.5 with a maximum of 255
            // gives 127.
            eventArgs.usR = (ushort)(ctmColorRect.RGB.R * m_usColorAdjustRedMax);
            eventArgs.usG = (ushort)(ctmColorRect.RGB.G * m_usColorAdjustGreenMax);
            eventArgs.usB = (ushort)(ctmColorRect.RGB.B * m_usColorAdjustBlueMax);
            AdjustParamChanged(this.Id, eventArgs);
            // The arguments are disposed right after the call, so listeners must not keep them.
            eventArgs.Dispose();
        }
    }

    private void HandleColorChanged(object sender, EventArgs e)
	{
		if (e == null)
		{
			return;
		}

		EventArgsColorPoint eventArgs = e as EventArgsColorPoint;

		// Labels update on every change, but the gains are sent only when the drag ends
		// (bMoveEnd).
		this.setValue(eventArgs.CMY);

		if( eventArgs.bMoveEnd == true )
		{
			notifyAdjustParam();
		}
	}

	private void HandleButtonReset(object sender, EventArgs e)
	{
		ctmColorRect.ResetColImage();
		FColorFloat newColor = new FColorFloat();

		EPaletteReset resetMode = CommonPreference.eResetMode;
		// Batch display always resets to white, whatever the preference says.
		if (BatchDisplay)
		{
			// 重ね合わせ時は固定
			resetMode = EPaletteReset.E_PALETTE_RESET_0_RESET;
		}

		switch (resetMode)
		{
			case EPaletteReset.E_PALETTE_RESET_CAMERA:
				{
					ReviewWindow actWindow = ((AppDelegate)UIApplication.SharedApplication.Delegate).GetActiveReveiwWindow();
					if (actWindow != null)
					{
						// All-zero captured gains are treated as white; otherwise each captured
						// gain is divided by its maximum. With no active window, newColor keeps
						// its constructed values.
						if ((actWindow.AdjustParamCaptReset.usColorAdjustRed == 0) && (actWindow.AdjustParamCaptReset.usColorAdjustGreen == 0) && (actWindow.AdjustParamCaptReset.usColorAdjustBlue == 0))
						{
							// カメラ情報が白色の時
							newColor.R = 1.0;
							newColor.G = 1.0;
							newColor.B = 1.0;
						}
						else
						{
							newColor.R = ((float)actWindow.AdjustParamCaptReset.usColorAdjustRed / m_usColorAdjustRedMax);
							newColor.G = ((float)actWindow.AdjustParamCaptReset.usColorAdjustGreen / m_usColorAdjustGreenMax);
							newColor.B = ((float)actWindow.AdjustParamCaptReset.usColorAdjustBlue / m_usColorAdjustBlueMax);
						}
					}
					break;
				}
			case EPaletteReset.E_PALETTE_RESET_0_RESET:
				newColor.R = 1.0;
				newColor.G = 1.0;
				newColor.B = 1.0;
				break;
		}
		// Modes other than camera and zero reset also apply newColor as constructed.
		ctmColorRect.UpdateFromGBAMgains(newColor, true);
	}

	private void HandleButtonPicker(object sender, EventArgs e)
	{
		ReviewWindow mainWindow = ((AppDelegate)UIApplication.SharedApplication.Delegate).GetActiveReveiwWindow();
		CtmButton btn = sender as CtmButton;
		// Passes the button's new pressed state to the active review window, which starts or stops
		// picking.
		mainWindow.HandlePickerClicked(E_SELF_ADJ.E_SELF_ADJ_COLOR_GET_GAIN, btn.State);
	}

	private void resetValue()
	{
		lblG.Text = m_InitialValue;
		lblB.Text = m_InitialValue;
		lblA.Text = m_InitialValue;
		lblM.Text = m_InitialValue;
		lblCMY.Text = m_InitialValue2;
	}

	public void setValue(FColorFloat CMY)
	{
		// The four position labels use one decimal; the combined filter label is built by
		// getFilterString.
		lblG.Text = ctmColorRect.dGreenPosition.ToString( "0.0" );
		lblB.Text = ctmColorRect.dBluePosition.ToString( "0.0" );
		lblA.Text = ctmColorRect.dAmberPosition.ToString( "0.0" );
		lblM.Text = ctmColorRect.dMagentaPosition.ToString( "0.0" );
		lblCMY.Text = getFilterString(CMY);
	}

    private string getFilterString(FColorFloat CMY)
    {
        StringBuilder CMYString = new StringBuilder();

        // A component is shown when its default string is not exactly "0", so a tiny nonzero value
        // still appears, as "0.00". For example, R 0.25, G 0 and B 0.1 give "0.25C+0.10Y".
        if (!CMY.R.ToString().Equals("0"))
        {
            CMYString.Append(CMY.R.ToString("F2"));
            CMYString.Append('C');
        }
		if (!CMY.G.ToString().Equals("0"))
		{
			if (CMYString.Length > 0)
			{
				CMYString.Append('+');
			}
			CMYString.Append(CMY.G.ToString("F2"));
			CMYString.Append('M');
		}
		if (!CMY.B.ToString().Equals("0"))
		{
			if (CMYString.Length > 0)
			{
				CMYString.Append('+');
			}
			CMYString.Append(CMY.B.ToString("F2"));
			CMYString.Append('Y');
		}
		// When all three are zero the label shows "0.00".
		if (CMYString.Length == 0)
		{
			CMYString.Append(m_InitialValue2);
		}

		return CMYString.ToString();
    }

	private void Enable(bool bEnable)
    {
        // Does nothing unless the state actually changes, so the saved label colors are captured
        // at most once per disable.
        if (m_bEnable != bEnable)
        {
            // Uses the new bEnable because m_bEnable is only updated at the end.
            this.btnDropper.Enabled = this.m_bPickerValid && !this.LoupeLockActive && bEnable;
            btnReset.Enabled = bEnable;
            ctmColorRect.Enabled = bEnable;

            if (bEnable)
            {
                // 無効→有効
                foreach (View aView in this.AbsLayout.Children)
                {
                    if (aView is Label aLabel)
                    {
                        // Every label goes back to the static color first, then the value labels
                        // are overwritten with their own saved color.
                        aLabel.TextColor = this.defColor1;
                    }
                }
                lblA.TextColor = defColor2;
                lblB.TextColor = defColor2;
                lblG.TextColor = defColor2;
                lblM.TextColor = defColor2;
                lblCMY.TextColor = defColor2;

            }
            else
            {
                // 有効→無効

                if (this.defColor2 == null)
                {
                    // The value labels' color is taken from lblA, and the static color from the
                    // first other label, before everything turns gray.
                    this.defColor2 = this.lblA.TextColor;
                }

                foreach (View aView in this.AbsLayout.Children)
                {
                    if (aView is Label aLabel)
                    {
                        if ((this.defColor1 == null) && (aLabel != lblA && aLabel != lblB && aLabel != lblG && aLabel != lblM && aLabel != lblCMY))
                        {
                            this.defColor1 = aLabel.TextColor;
                        }
                        aLabel.TextColor = Colors.Gray;
                    }
                }
            }

            // Disabling while the dropper is pressed releases it and tells the active review
            // window to stop picking.
            if ((!bEnable) && (btnDropper.State))
            {
                btnDropper.State = false;
                (UIApplication.SharedApplication.Delegate as AppDelegate).GetActiveReveiwWindow().HandlePickerClicked(E_SELF_ADJ.E_SELF_ADJ_COLOR_GET_GAIN, false);
            }

            this.m_bEnable = bEnable;
        }
    }
}
