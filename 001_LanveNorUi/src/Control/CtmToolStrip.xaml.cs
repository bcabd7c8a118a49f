/*
 * Builds one of five custom toolbar strips, chosen by Type, on a MAUI view that runs on UIKit, and
 * reports button, slider and stepper actions through the single ItemClicked event. Setting Type
 * calls CreateItems, which picks the command lists for that strip and passes them to a builder for
 * the current IconSize. Each builder places CtmButton instances at fixed coordinates in Abslayout,
 * appends them to m_buttons in list order, and skins them through the AppDelegate. The bottom
 * strips also get a zoom slider, drop-down controllers and text steppers, whose changes return to
 * ItemClicked with the control itself as sender. IconSize, UpdateMode and, for the Normal main top
 * strip, RightPos are read once during the build, so they must be set before Type. Afterwards
 * OnSizeChanged moves the right-hand buttons to match the current width, and UpdateEnabled,
 * Enabled and updateBtn change state and images in place.
 */
using System;
using System.Collections.Generic;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using LanveNor.Common;
using LanveNor.Manager.DownloadManager;
using LanveNor.Manager.PreferenceManager;
using LanveNor.Ui.Common;
using LanveNor.Ui.UiParts;
using LanveNor.Ui.Utilities;
using UIKit;

using Color = Microsoft.Maui.Graphics.Color;

namespace LanveNor.Ui.Control;

public partial class CtmToolStrip : ContentView
{
    /// <summary>
    /// Command identifiers shared by every strip. Each control stores its command as an int in Tag,
    /// and UpdateEnabled, Button, TextStepController and the click handlers cast that int back.
    /// Members take consecutive values in declaration order, so inserting one changes the number of
    /// every later member. The BUTTONID, SLIDERID and TEXTSTEPID prefixes match the kind of control
    /// the tag is set on: buttons, the zoom slider and the text steppers.
    /// </summary>
    public enum ECommands 
    {
        /// <summary>
        /// Value 0. Every command array handed to the builders ends with it, and each builder loop
        /// stops on it, so a list without this terminator is read past its end.
        /// </summary>
        ID_NONE = 0,
        //Main
        BUTTONID_SAVE,
        BUTTONID_INFO,
        BUTTONID_PRINT,
        BUTTONID_SLIDESHOW,
        BUTTONID_ROTATE_L,
        BUTTONID_ROTATE_R,
        BUTTONID_MONOCHROME,
        BUTTONID_MARK,
        BUTTONID_LOCK,
        BUTTONID_DELETE,
        BUTTONID_UPDATE,
        BUTTONID_REVIEW,
        BUTTONID_NEWREVIEW,
        BUTTONID_NEWXE,

        BUTTONID_ZOOM_SMALL,
        /// <summary>
        /// Tag of the zoom slider rather than of a button. Both bottom click handlers list it among
        /// the cases that do nothing, because slider changes arrive through HandleSliderChanged
        /// instead.
        /// </summary>
        SLIDERID_ZOOM,
        BUTTONID_ZOOM_LARGE,
        BUTTONID_LIST,
        BUTTONID_DISP_THUMB,
        BUTTONID_THUMB_H,
        BUTTONID_THUMB_V,
        BUTTONID_IMAGE_COMPARE,
        BUTTONID_IMAGE_COMPARE_SYNC,
        BUTTONID_ORIGINAL_SIZE,
        BUTTONID_FITIN_MW,
        TEXTSTEPID_FITIN_MW,
        BUTTONID_FULLRES,
        BUTTONID_1_1,
        BUTTONID_FITIN,
        BUTTONID_LOUPE,
        BUTTONID_GUIDE,
        BUTTONID_ADJPAL,
        /// <summary>
        /// Tag of the review-top stepper that CreateStepsOfReviewTop starts with minimum, maximum
        /// and value all at 1, and the only stepper it adds to the layout.
        /// </summary>
        TEXTSTEPID_FILE_IDX,
        TEXTSTEPID_FITIN,
        TEXTSTEPID_LOUPE,
        BUTTONID_X3I,
        BUTTONID_ALLFRAME_ON,
        BUTTONID_X3F,
        BUTTONID_BRIGHTNESS,
        BUTTONID_FITIN_XW,
        BUTTONID_ORIGINAL_SIZE_XW,
        TEXTSTEPID_FITIN_XW,
    };
    /// <summary>
    /// Selects which set of controls CreateItems builds. This class only compares the values for
    /// equality, in CreateItems and OnSizeChanged; the stored uint numbers carry no meaning here.
    /// </summary>
    public enum TYPES : uint
    {
        MAINTOP = 0,                    // For Main
        MAINBOTTOM = 1,
        REVIEWTOP = 2,                  // For Review
        XETOP = 3,                      // For ExtractEditFrame
        XEBOTTOM = 4,
    };
    /// <summary>
    /// Text-field heights named after the ECharIconSize levels. The main top and XE top groups have
    /// Normal, Mid and Large entries, while the review group has only Mid and Large.
    /// </summary>
    public const float kToolStripMainTopTextFieldNormal = 20.0f;
    public const float kToolStripMainTopTextFieldHeightMid = 24.0f;
    public const float kToolStripMainTopTextFieldHeightLarge = 28.0f;
    public const float kToolStripReviewInfoHeightMid = 24.0f;
    public const float kToolStripReviewInfoHeightLarge = 28.0f;
    public const float kToolStripXETopTextFieldNormal = 20.0f;
    public const float kToolStripXETopTextFieldHeightMid = 24.0f;
    public const float kToolStripXETopTextFieldHeightLarge = 28.0f;

    /// <summary>
    /// Strip heights per strip type and icon size. The review top strip is taller (73 Mid, 85
    /// Large) than the main and XE strips (59 and 67). kToolStripReviewTopWidthAtLarge is the only
    /// width in the set.
    /// </summary>
    public const float kToolStripMainTopHeightMid = 59.0f;
    public const float kToolStripMainBottomHeightMid = 59.0f;
    public const float kToolStripReviewTopHeightMid = 73.0f;
    public const float kToolStripMainTopHeightLarge = 67.0f;
    public const float kToolStripMainBottomHeightLarge = 67.0f;
    public const float kToolStripReviewTopHeightLarge = 85.0f;
    public const float kToolStripReviewTopWidthAtLarge = 1185.0f;
    public const float kToolStripXETopHeightMid = 59.0f;
    public const float kToolStripXEBottomHeightMid = 59.0f;
    public const float kToolStripXETopHeightLarge = 67.0f;
    public const float kToolStripXEBottomHeightLarge = 67.0f;

    /// <summary>
    /// CreateStepsOfReviewTop combines this family with the Mid or Large size below to build
    /// targetFont. The fields are static but not readonly, so changing them affects every stepper
    /// that any instance creates afterward.
    /// </summary>
    public static string kToolStripFontName = "Verdana";
    public static float kToolStripFontMidSize = 11f;
    public static float kToolStripFontLargeSize = 13f;
    /// <summary>
    /// Y coordinate of the file-index stepper on the review top strip for each icon size.
    /// CreateStepsOfReviewTop places these values directly into that stepper's rectangle.
    /// </summary>
    public static readonly int FILE_IDX_POS_NORMAL = 39;
    public static readonly int FILE_IDX_POS_MID = 45;
    public static readonly int FILE_IDX_POS_LARGE = 52;

    /// <summary>
    /// A bindable property, so XAML bindings and styles can set the strip background. Initialize
    /// assigns a default file name, which MAUI converts to a file ImageSource.
    /// </summary>
    public static readonly BindableProperty BgImageProperty = BindableProperty.Create(nameof(BgImage)
        , typeof(ImageSource), typeof(CtmToolStrip));

    /// <summary>
    /// Reference X position for the right-hand controls. Only CreateItemsOfMainTopNormal reads it,
    /// subtracting 200 to start the right group. The Mid and Large builders use Width instead, so
    /// this value matters only for a Normal MAINTOP strip and must be set before Type.
    /// </summary>
    public static readonly BindableProperty RightPosProperty = BindableProperty.Create(nameof(RightPos)
        , typeof(double), typeof(CtmToolStrip));

    /// <summary>
    /// Current strip type. It is written only through the Type setter, which also rebuilds the
    /// controls.
    /// </summary>
    private TYPES m_type;
	/// <summary>
	/// Icon size read by every builder, by OnSizeChanged and by updateBtn/updateBtnRv. Initialize
	/// sets Normal. Changing it through IconSize alone does not rebuild anything.
	/// </summary>
	private ECharIconSize m_displaySize;
    private bool m_bEnabled;
    /// <summary>
    /// Buttons in creation order. Each builder appends the left group, then the centre group, then
    /// the right group, so an index identifies a button only within one strip type: on MAINTOP
    /// index 10 is the update button, and on REVIEWTOP it is index 12. OnSizeChanged relies on the
    /// fixed counts 13, 15 and 9. The list is null until Type is first set.
    /// </summary>
    private List<CtmButton> m_buttons;
    /// <summary>
    /// Zoom slider, created only by the MAINBOTTOM and XEBOTTOM builders. It stays null for the
    /// other types, which is why UpdateEnabled and the Enabled setter check it first.
    /// </summary>
    private CtmSlider2? m_slider;
    /// <summary>
    /// Text steppers. Only the REVIEWTOP and XEBOTTOM paths of CreateItems create this list, so it
    /// stays null for MAINTOP, MAINBOTTOM and XETOP.
    /// </summary>
    private List<CtmTextStepper>? m_steps;
    /// <summary>
    /// Created only for REVIEWTOP, by CreateRvToolOfReviewTop. It stays null on every other strip
    /// type.
    /// </summary>
    private CtmRvToolCtrl? m_rvToolController;
    private DropDownlistCtrl? m_ImageCompareController;
    private DropDownlistCtrl? m_ImageZoomController;
    private DropDownlistCtrl? m_ImageZoomRController;
    /// <summary>
    /// Unlike the other controller fields, this one starts with an instance, so
    /// ImageZoomXController never returns null. The XEBOTTOM builders replace it with a ZOOM_X
    /// controller, which CreateItems then adds to the layout.
    /// </summary>
    private DropDownlistCtrl m_ImageZoomXController = new DropDownlistCtrl();
    private DropDownlistCtrl? m_ImageLoupeController;
    /// <summary>
    /// Built in Initialize with a reference to this control.
    /// </summary>
    private CtmToolStripNSObject m_nsobj;

    /// <summary>
    /// Offsets subtracted from the fixed review-top coordinates. The L pair adjusts the left
    /// group's start point, the M pair adjusts the first centre button and the right-group start,
    /// and the S pair adjusts the other centre buttons.
    /// </summary>
    private float marginL_X = 3.0f;
    private float marginL_Y = 2.0f;
    private float marginM_X = 2.0f;
    private float marginM_Y = 3.0f;
    private float marginS_X = 2.0f;
    private float marginS_Y = 2.0f;
    /// <summary>
    /// Update state set by the caller. The main and review top builders, and later
    /// updateBtn/updateBtnRv, turn it into the update button's images, tooltip and indicator. The
    /// default, NULL, gives indicator_1 and the WHATS_NEW_NONE tooltip.
    /// </summary>
    private DownloadManager.UPDATE_APP m_update = DownloadManager.UPDATE_APP.NULL;

    /// <summary>
    /// Font for the text steppers. Font.Default means the font and colour come from the preferences
    /// string data instead. Only CreateStepsOfReviewTop assigns it, for Mid and Large. Because it
    /// is a field, that value stays in effect for every stepper built later on the same instance.
    /// </summary>
    private Font targetFont = Font.Default;

    /// <summary>
    /// All construction goes through Initialize, which loads the XAML before any builder touches
    /// Abslayout.
    /// </summary>
    public CtmToolStrip()
    {
        Initialize();
    }

    /// <summary>
    /// The single event for toolbar actions. Buttons, the slider and the steppers all raise it with
    /// themselves as sender, so subscribers read the sender's Tag as an ECommands value to identify
    /// the command. The slider and stepper paths pass null EventArgs.
    /// </summary>
    internal event EventHandler? ItemClicked;

    /// <summary>Background image for the control.</summary>
    public ImageSource BgImage
    {
        get => (ImageSource)GetValue(BgImageProperty);
        set => SetValue(BgImageProperty, value);
    }

    /// <summary>x-position of right aligned controls.</summary>
    public double RightPos
    {
        get => (double)GetValue(RightPosProperty);
        set => SetValue(RightPosProperty, value);
    }

    /// <summary>
    /// Loads the XAML, applies defaults and leaves the strip empty. Controls appear only when Type
    /// is assigned afterward.
    /// </summary>
    private void Initialize()
    {
        // This must run first because it creates Abslayout and the other XAML elements that every
        // builder adds controls to.
        InitializeComponent();
        // The string converts implicitly to a file ImageSource, so this image stays the background
        // until someone assigns another.
        BgImage = "toolbar_backgroud.png";
        m_displaySize = ECharIconSize.E_CHARICON_SIZE_NORMAL;
        m_bEnabled = true;
        
        
        m_nsobj = new CtmToolStripNSObject(this);
    }

    /// <summary>
    /// Moves the right-hand buttons of the MAINTOP, REVIEWTOP and XETOP strips to match the
    /// sender's current width. Other types, or a button count that does not match, leave positions
    /// as built. Each branch walks the buttons from the first right-group index and places them on
    /// the row of m_buttons[1], using per-size offsets that mirror the builders. The sender must be
    /// a ContentView because its width is read through that cast.
    /// </summary>
    private void OnSizeChanged(object? sender, EventArgs e)
    {
        // The size can change before Type is assigned, when no buttons exist yet.
        if (m_buttons == null)
        {
            return;
        }

        // The count check confirms that the list has the 10-left plus 3-right layout that indices
        // 10 to 12 below assume.
        if ((Type == TYPES.MAINTOP) && (13 == m_buttons.Count))
        {   // For Main Top

            // Buttons at right area
            int ButtonWidth = 2 * 100;
            // Offsets of the update button (index 10) from the group start, plus the pitch of the
            // buttons after it. The switch below overrides them for Mid and Large.
            int MainStep0SpaceSpacePo = 94;
            int MainStep0Spacing = 8;
            int MainStep2SpaceSpacePo1 = 70;
            int FitInStepSpacePo0 = 94;
            int FitInStepSpacePo1 = 38;
            ECharIconSize displaySize = IconSize;
            switch (displaySize)
            {
                case ECharIconSize.E_CHARICON_SIZE_MID:
                    ButtonWidth = 2 * 113;
                    MainStep0SpaceSpacePo = 120;
                    MainStep0Spacing = 11;
                    MainStep2SpaceSpacePo1 = 70;
                    FitInStepSpacePo0 = 93;
                    FitInStepSpacePo1 = 45;
                    break;
                case ECharIconSize.E_CHARICON_SIZE_LARGE:
                    ButtonWidth = 2 * 111;
                    MainStep0SpaceSpacePo = 121;
                    MainStep0Spacing = 13;
                    MainStep2SpaceSpacePo1 = 60;
                    FitInStepSpacePo0 = 101;
                    FitInStepSpacePo1 = 52;
                    break;
                case ECharIconSize.E_CHARICON_SIZE_NORMAL:
                default:
                    break;
            };
            // Normal example with width 1000: ButtonWidth 200 puts the group start at 800. Mid
            // (226) gives 774 and Large (222) gives 778.
            double vWidth = (sender as ContentView)!.Width;
            // Uses the actual Y of the second left button, not the first: the builders drop every
            // button after index 0 by a few points, so index 1 holds the row the right group sits
            // on.
            Point p = new(0, m_buttons[1].Y);
            p.X = vWidth - ButtonWidth;

            // Trace for Normal at width 1000: index 10 goes to (894, Y+8). p.X then changes by 70
            // - 94 = -24 and then +38, reaching 814 for index 11, and +38 again gives 852 for
            // index 12. Mid at width 1000 gives 894, 796 and 841.
            for (int i = 10; i < m_buttons.Count; ++i)
            {
                var btn = m_buttons[i];
                if (i == 10)
                {
                    Point p2 = new Point(p.X + MainStep0SpaceSpacePo, p.Y + MainStep0Spacing);
                    btn.SetValue(AbsoluteLayout.LayoutBoundsProperty, new Rect(p2.X, p2.Y, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));
                }
                else
                {
                    btn.SetValue(AbsoluteLayout.LayoutBoundsProperty, new Rect(p.X, p.Y, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));
                }
                if (i == 10)
                {
                    // Applied only after the update button. It takes back that button's wider
                    // offset so the following buttons start at the regular pitch.
                    p.X += MainStep2SpaceSpacePo1 - FitInStepSpacePo0;
                }
                p.X += FitInStepSpacePo1;
            }
        }
        // Fifteen buttons means 8 left, 4 centre and 3 right. Only the right group, indices 12 to
        // 14, is moved.
        if ((Type == TYPES.REVIEWTOP) && (15 == m_buttons.Count))
        {   // For Review Top
            // Right-group geometry per icon size. The Y values put the update button (index 12) on
            // a second row below the other two right buttons.
            int BtnRightWidth = 63 + 7;
            int ReviewFileControlBySpasingXspace = (int)marginM_X;
            int ReviewFileControlBySpasingY = 3;
            int ReviewFileControlBySpacingXs = 39;
            int ReviewFileControlBySpacingY = 33;
            int ReviewFileControlBySpacingX = 31;

            ECharIconSize displaySize = IconSize;
            switch (displaySize)
            {
                case ECharIconSize.E_CHARICON_SIZE_MID:
                    BtnRightWidth = 76 + 6;
                    ReviewFileControlBySpasingXspace = (int)marginM_X;
                    ReviewFileControlBySpasingY = 0;
                    ReviewFileControlBySpacingXs = 24;
                    ReviewFileControlBySpacingY = 41;
                    ReviewFileControlBySpacingX = 39;
                    break;
                case ECharIconSize.E_CHARICON_SIZE_LARGE:
                    BtnRightWidth = 89 + 3;
                    ReviewFileControlBySpasingXspace = (int)marginM_X;
                    ReviewFileControlBySpasingY = 0;
                    ReviewFileControlBySpacingXs = 14;
                    ReviewFileControlBySpacingY = 47;
                    ReviewFileControlBySpacingX = 44;
                    break;
                case ECharIconSize.E_CHARICON_SIZE_NORMAL:
                default:
                    break;
            };

            double vWindowWidth = (sender as ContentView)!.Width;

            Point p = new(0, m_buttons[1].Y);
            
            // Normal at width 1000: 1000 - 70 - 2 + 3 = 931. The update button then lands at (892,
            // Y+33). Mid gives 916 and (892, Y+41), and Large gives 906 and (892, Y+47), so its X
            // is the width minus 108 for every size.
            p.X = vWindowWidth - BtnRightWidth - ReviewFileControlBySpasingXspace + ReviewFileControlBySpasingY;

            for (int i = 12; i < m_buttons.Count; ++i)
            {
                var btn = m_buttons[i];
                if (i == 12)
                {
                    Point p2 = new Point(p.X - ReviewFileControlBySpacingXs, p.Y + ReviewFileControlBySpacingY);
                    btn.SetValue(AbsoluteLayout.LayoutBoundsProperty, new Rect(p2.X, p2.Y, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));
                }
                else
                {
                    btn.SetValue(AbsoluteLayout.LayoutBoundsProperty, new Rect(p.X, p.Y, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));
                }
                // The update button does not advance p.X. Index 13 therefore takes the start
                // position itself, and index 14 sits one pitch (31, 39 or 44) to its right.
                if (i != 12)
                {
                    p.X += ReviewFileControlBySpacingX;
                }
            }
        }
        // Nine buttons: eight on the left and one right button at index 8, placed ButtonWidth from
        // the right edge. For example, 1000 - 44 = 956 in Normal, 949 in Mid and 941 in Large.
        if ((Type == TYPES.XETOP) && (9 == m_buttons.Count))
        {   // For XE Top

            // Buttons at right area
            int ButtonWidth = 44;
            int XEFitInStepSpacePo1 = 38;
            ECharIconSize displaySize = IconSize;
            switch (displaySize)
            {
                case ECharIconSize.E_CHARICON_SIZE_MID:
                    ButtonWidth = 51;
                    XEFitInStepSpacePo1 = 45;
                    break;
                case ECharIconSize.E_CHARICON_SIZE_LARGE:
                    ButtonWidth = 59;
                    XEFitInStepSpacePo1 = 52;
                    break;
                case ECharIconSize.E_CHARICON_SIZE_NORMAL:
                default:
                    break;
            };
            double vWidth = (sender as ContentView)!.Width;
            Point p = new(0, m_buttons[1].Y);
            p.X = vWidth - ButtonWidth;

            for (int i = 8; i < m_buttons.Count; ++i)
            {
                var btn = m_buttons[i];
                btn.SetValue(AbsoluteLayout.LayoutBoundsProperty, new Rect(p.X, p.Y, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));
                p.X += XEFitInStepSpacePo1;
            }
        }

    }

    /// <summary>
    /// Evaluates the sender's native PlatformView and discards the result; the method changes no
    /// state.
    /// </summary>
    private void OnHandlerChanged(object? sender, EventArgs e)
    {
        _ = (sender as ContentView)?.Handler!.PlatformView;
    }



    /// <summary>
    /// Must be set before Type, because CreateItems and the per-size builders read it once while
    /// building. OnSizeChanged and updateBtn/updateBtnRv read it again later, so changing it
    /// afterwards affects their offsets and image sets but not the controls already built.
    /// </summary>
    public ECharIconSize IconSize
    {
        get
        {
            return m_displaySize;
        }
        set
        {
            m_displaySize = value;
        }
    }

    // Toolbar type must be set after creation.
    public TYPES Type
    {
        get
        {
            return m_type;
        }
        // Each assignment runs CreateItems with the IconSize, UpdateMode, RightPos and Width
        // values current at that moment, and assigns a fresh m_buttons list.
        set
        {
            m_type = value;
            CreateItems();
        }
    }

    /// <summary>
    /// Plain field access. A new value takes effect at the next build or the next
    /// updateBtn/updateBtnRv call, not immediately.
    /// </summary>
    public DownloadManager.UPDATE_APP UpdateMode
    {
        get => m_update;
        set => m_update = value;
    }

    /// <summary>
    /// Asks the validator about every button, the slider and every stepper, passing each control's
    /// Tag as an ECommands value, and stores the answer in Enabled. Collections that do not exist
    /// are skipped, so this can be called for any Type, and even before Type is set, without effect
    /// on the missing parts.
    /// </summary>
    public void UpdateEnabled(IToolbarItemValidation validator)
    {
        if (m_buttons != null)
        {
            foreach (CtmButton button in m_buttons)
            {
                bool vOldState = button.Enabled;
                button.Enabled = validator.ValidateToolbarItem((ECommands)button.Tag);
                // Only buttons whose state changed are redrawn, which avoids repainting the whole
                // strip on every validation pass. The slider and steppers get no explicit redraw
                // call here.
                if (vOldState != button.Enabled)
                {
                    button.Display();
                }
            }
        }

        if (m_slider != null)
        {
            m_slider.Enabled = validator.ValidateToolbarItem((ECommands)m_slider.Tag);
        }

        if (m_steps != null)
        {
            foreach (CtmTextStepper step in m_steps)
            {
                step.Enabled = validator.ValidateToolbarItem((ECommands)step.Tag);
            }
        }
    }

    /// <summary>
    /// Sets the same value on every control without asking a validator. The setter walks m_buttons
    /// without a null check, so Type must have been set first. The slider and stepper branches are
    /// guarded.
    /// </summary>
    public bool Enabled
    {
        get => m_bEnabled;
        set
        {
            m_bEnabled = value;
            foreach (CtmButton button in m_buttons)
            {
                button.Enabled = value;
            }

            if (m_slider != null)
            {
                m_slider.Enabled = value;
            }

            if (m_steps != null)
            {
                foreach (CtmTextStepper stepper in m_steps)
                {
                    stepper.Enabled = value;
                }
            }
        }
    }

    /// <summary>
    /// Linear search by Tag. It returns the first match, or null when the current strip has no
    /// button for the command, such as BUTTONID_UPDATE on MAINBOTTOM. CreateItems itself relies on
    /// this lookup to disable two MAINBOTTOM buttons.
    /// </summary>
    public CtmButton? Button(ECommands command)
    {
        for (int i = 0; i < m_buttons.Count; ++i)
        {
            if (m_buttons[i].Tag == (int)command)
            {
                return m_buttons[i];
            }
        }
        return null;
    }

    public CtmSlider2? Slider()
    {
        return m_slider;
    }

    /// <summary>
    /// Same search over the steppers. It dereferences m_steps, which exists only for REVIEWTOP and
    /// XEBOTTOM, so call it only on those strips.
    /// </summary>
    public CtmTextStepper? TextStepController(ECommands command)
    {
        for (int i = 0; i < m_steps!.Count; ++i)
        {
            if (m_steps[i].Tag == (int)command)
            {
                return m_steps[i];
            }
        }
        return null;
    }

    /// <summary>
    /// This and the following accessors return the controls built for the current strip. Apart from
    /// the zoom-X controller, each returns null until the strip type that creates it has been
    /// built.
    /// </summary>
    public CtmRvToolCtrl? RvToolController()
    {
        return m_rvToolController;
    }

    public DropDownlistCtrl? ImageCompareController()
    {
        return m_ImageCompareController;
    }

    public DropDownlistCtrl? ImageZoomController()
    {
        return m_ImageZoomController;
    }

    public DropDownlistCtrl? ImageZoomRController()
    {
        return m_ImageZoomRController;
    }

    /// <summary>
    /// Never null, because the field starts with an instance. On every type except XEBOTTOM it is
    /// that default controller, which CreateItems does not add to the layout.
    /// </summary>
    public DropDownlistCtrl? ImageZoomXController()
    {
        return m_ImageZoomXController;
    }

    public DropDownlistCtrl? ImageLoupeController()
    {
        return m_ImageLoupeController;
    }
	
	/// <summary>
	/// True for every instance and every strip type.
	/// </summary>
	public bool IsFlipped => true;

    /// <summary>
    /// Sets the indicator image on a button through the app delegate. The application's delegate
    /// must be an AppDelegate, or the null-forgiving cast fails when the method is called.
    /// </summary>
    private void SetupTitleImage(CtmButton target, string titleImage)
    {
        AppDelegate appDelegate = (UIApplication.SharedApplication.Delegate as AppDelegate)!;
        appDelegate.SetupButtonTitleImage(target, titleImage);
    }

    /// <summary>
    /// Skins a button through the app delegate with its four images (stay, rollover, down and
    /// disabled), then sets the tooltip from the named string resource.
    /// </summary>
    private void SetupButton(CtmButton target, string stayImage, string rolloverImage, string downImage, string disableImage = "", string stringResource = "")
    {
        AppDelegate appDelegate = (UIApplication.SharedApplication.Delegate as AppDelegate)!;
        appDelegate.SetupButtonImage(target, stayImage, rolloverImage, downImage, disableImage);
        StringTxtData? thisTxtData = Utility.GetStringTxt4Control(stringResource);
        // If the resource lookup returns null, the tooltip becomes an empty string and no
        // exception is raised.
        target.ToolTip = thisTxtData != null ? thisTxtData.Text : "";
    }
	
	
	/// <summary>
	/// Dispatches on m_type. Each case builds its command lists, calls the builder for the current
	/// icon size, then finishes setup specific to that strip. Every case assigns a new m_buttons,
	/// and only REVIEWTOP and XEBOTTOM assign m_steps. The size switches list only the three
	/// ECharIconSize values, so any other size reaches no builder.
	/// </summary>
	private void CreateItems()
    {
        ECharIconSize displaySize = IconSize;
        switch (m_type)
        {
            case TYPES.MAINTOP:
                {	// For Main Top
                    m_buttons = new List<CtmButton>();

                    // Left group in on-screen order. The builder places these at a fixed pitch and
                    // then skins m_buttons[0] to [9] by index, so this order must stay in step
                    // with those SetupButton calls.
                    ECommands[] buttonListL =
                    {
                        ECommands.BUTTONID_SAVE,
                        ECommands.BUTTONID_INFO,
                        ECommands.BUTTONID_PRINT,
                        ECommands.BUTTONID_SLIDESHOW,
                        ECommands.BUTTONID_ROTATE_L,
                        ECommands.BUTTONID_ROTATE_R,
                        ECommands.BUTTONID_MONOCHROME,
                        ECommands.BUTTONID_MARK,
                        ECommands.BUTTONID_LOCK,
                        ECommands.BUTTONID_DELETE,
                        ECommands.ID_NONE
                    };
                    // Right group: the update button becomes index 10, review index 11 and new
                    // review index 12, the indices used by OnSizeChanged and updateBtn.
                    ECommands[] buttonListR =
                    {
                        ECommands.BUTTONID_UPDATE,
                        ECommands.BUTTONID_REVIEW,
                        ECommands.BUTTONID_NEWREVIEW,
                        ECommands.ID_NONE
                    };
                    switch (displaySize)
                    {
                        case ECharIconSize.E_CHARICON_SIZE_NORMAL:
                            CreateItemsOfMainTopNormal(buttonListL, buttonListR);
                            break;
                        case ECharIconSize.E_CHARICON_SIZE_MID:
                            CreateItemsOfMainTopMid(buttonListL, buttonListR);
                            break;
                        case ECharIconSize.E_CHARICON_SIZE_LARGE:
                            CreateItemsOfMainTopLarge(buttonListL, buttonListR);
                            break;
                    };
                }
                break;
            case TYPES.MAINBOTTOM:
                {   // For Main Bottom
                    m_buttons = new List<CtmButton>();

                    // The order indexes both the per-size position arrays and the SetupButton
                    // calls. Positions are not left to right: BUTTONID_FITIN_MW (index 6) sits to
                    // the right of the compare buttons, so reorder both lists together.
                    ECommands[] buttonList =
                    {
                        ECommands.BUTTONID_ZOOM_SMALL,
                        ECommands.BUTTONID_ZOOM_LARGE,
                        ECommands.BUTTONID_LIST,
                        ECommands.BUTTONID_DISP_THUMB,
                        ECommands.BUTTONID_THUMB_H,
                        ECommands.BUTTONID_THUMB_V,
                        ECommands.BUTTONID_FITIN_MW,
                        ECommands.BUTTONID_IMAGE_COMPARE,
                        ECommands.BUTTONID_IMAGE_COMPARE_SYNC,
                        ECommands.BUTTONID_ORIGINAL_SIZE,
                        ECommands.ID_NONE
                    };
                    switch (displaySize)
                    {
                        case ECharIconSize.E_CHARICON_SIZE_NORMAL:
                            CreateItemsOfMainBottomNormal(buttonList);
                            break;
                        case ECharIconSize.E_CHARICON_SIZE_MID:
                            CreateItemsOfMainBottomMid(buttonList);
                            break;
                        case ECharIconSize.E_CHARICON_SIZE_LARGE:
                            CreateItemsOfMainBottomLarge(buttonList);
                            break;
                    };
                    // Runs after the builder because the builder creates m_slider and the two
                    // drop-down controllers that the following lines configure.
                    CreateStepsOfMainBottom(displaySize);	// step
                    // Zoom slider range is 50 to 240 with 20 tick marks.
                    // HandleButtonActivatedBottom moves it by the slider's TickMarksValue on each
                    // zoom-button click.
                    m_slider.MinValue = 50.0f;
                    m_slider.MaxValue = 240;
                    m_slider.BackgroundImage = "thumb_slider_short.png";
                    m_slider.Tag = (int)ECommands.SLIDERID_ZOOM;
                    m_slider.TickMarksCount = 20;
                    // Both drop-downs start at 0. They are added to the layout here, after the
                    // builder has already set their positions.
                    m_ImageCompareController.IntValue = 0;
                    Abslayout.Children.Add(m_ImageCompareController);
                    m_ImageZoomController.IntValue = 0;
                    Abslayout.Children.Add(m_ImageZoomController);
                    // Looks the buttons up by command rather than by index. Both start disabled
                    // until UpdateEnabled or the Enabled setter changes them.
                    Button(ECommands.BUTTONID_IMAGE_COMPARE_SYNC).Enabled = false;
                    Button(ECommands.BUTTONID_ORIGINAL_SIZE).Enabled = false;
                }
                break;
            case TYPES.REVIEWTOP:
                {	// For Review Top
                    m_buttons = new List<CtmButton>();
                    // Created before the builders run because CreateStepsOfReviewTop appends to
                    // this list.
                    m_steps = new List<CtmTextStepper>();

                    ECommands[] buttonListL =
                    {
                        ECommands.BUTTONID_SAVE,
                        ECommands.BUTTONID_INFO,
                        ECommands.BUTTONID_PRINT,
                        ECommands.BUTTONID_ROTATE_L,
                        ECommands.BUTTONID_ROTATE_R,
                        ECommands.BUTTONID_MARK,
                        ECommands.BUTTONID_LOCK,
                        ECommands.BUTTONID_DELETE,
                        ECommands.ID_NONE
                    };
                    // Centre group, indices 8 to 11. The builder places the loupe button under the
                    // 1:1 button.
                    ECommands[] buttonListC =
                    {
                        ECommands.BUTTONID_FULLRES,
                        ECommands.BUTTONID_FITIN,
                        ECommands.BUTTONID_1_1,
                        ECommands.BUTTONID_LOUPE,
                        ECommands.ID_NONE
                    };
                    // Right group, indices 12 to 14. The update button at index 12 is the one
                    // updateBtnRv restyles and OnSizeChanged moves to its second row.
                    ECommands[] buttonListR =
                    {
                        ECommands.BUTTONID_UPDATE,
                        ECommands.BUTTONID_GUIDE,
                        ECommands.BUTTONID_ADJPAL,
                        ECommands.ID_NONE
                    };
                    // Builds all 15 buttons. CreateRvToolOfReviewTop below reads m_buttons[0] for
                    // its Y position, so the buttons must exist first.
                    switch (displaySize)
                    {
                        case ECharIconSize.E_CHARICON_SIZE_NORMAL:
                            CreateButtonsOfReviewTopNormal(buttonListL, buttonListC, buttonListR);
                            break;
                        case ECharIconSize.E_CHARICON_SIZE_MID:
                            CreateButtonsOfReviewTopMid(buttonListL, buttonListC, buttonListR);
                            break;
                        case ECharIconSize.E_CHARICON_SIZE_LARGE:
                            CreateButtonsOfReviewTopLarge(buttonListL, buttonListC, buttonListR);
                            break;
                    }

                    // Steppers and drop-downs first, then the rv tool control, each placed for the
                    // same icon size.
                    CreateStepsOfReviewTop(displaySize);	// step
                    CreateRvToolOfReviewTop(displaySize);	// rvtool
                }
                break;
            case TYPES.XETOP:
                {   // For XE Top
                    m_buttons = new List<CtmButton>();

                    // Left group, indices 0 to 7, in the order the XE builders skin them. Print
                    // comes after the two rotate buttons here, unlike on the main strip.
                    ECommands[] buttonListL =
                    {
                        ECommands.BUTTONID_SAVE,
                        ECommands.BUTTONID_INFO,
                        ECommands.BUTTONID_ROTATE_L,
                        ECommands.BUTTONID_ROTATE_R,
                        ECommands.BUTTONID_PRINT,
                        ECommands.BUTTONID_X3I,
                        ECommands.BUTTONID_ALLFRAME_ON,
                        ECommands.BUTTONID_X3F,
                        ECommands.ID_NONE
                    };
                    // A single right button, index 8, which OnSizeChanged keeps a fixed distance
                    // from the right edge.
                    ECommands[] buttonListR =
                    {
                        ECommands.BUTTONID_REVIEW,
                        ECommands.ID_NONE
                    };
                    switch (displaySize)
                    {
                        case ECharIconSize.E_CHARICON_SIZE_NORMAL:
                            CreateItemsOfXETopNormal(buttonListL, buttonListR);
                            break;
                        case ECharIconSize.E_CHARICON_SIZE_MID:
                            CreateItemsOfXETopMid(buttonListL, buttonListR);
                            break;
                        case ECharIconSize.E_CHARICON_SIZE_LARGE:
                            CreateItemsOfXETopLarge(buttonListL, buttonListR);
                            break;
                    };
                }
                break;
            case TYPES.XEBOTTOM:
                {	// For XE Bottom
                    m_buttons = new List<CtmButton>();
                    // Created before the builder because CreateStepsOfXEBottom appends its stepper
                    // to this list.
                    m_steps = new List<CtmTextStepper>();
                    // Indices 0 to 5. BUTTONID_LIST is index 2 and BUTTONID_BRIGHTNESS is index 3,
                    // the two buttons the XE builders give on-state images.
                    ECommands[] buttonList =
                    {
                        ECommands.BUTTONID_ZOOM_SMALL,
                        ECommands.BUTTONID_ZOOM_LARGE,
                        ECommands.BUTTONID_LIST,	// usable thumbnail
                        ECommands.BUTTONID_BRIGHTNESS,
                        ECommands.BUTTONID_FITIN_XW,
                        ECommands.BUTTONID_ORIGINAL_SIZE_XW,
                        ECommands.ID_NONE
                    };
                    switch (displaySize)
                    {
                        case ECharIconSize.E_CHARICON_SIZE_NORMAL:
                            CreateItemsOfXEBottomNormal(buttonList);
                            break;
                        case ECharIconSize.E_CHARICON_SIZE_MID:
                            CreateItemsOfXEBottomMid(buttonList);
                            break;
                        case ECharIconSize.E_CHARICON_SIZE_LARGE:
                            CreateItemsOfXEBottomLarge(buttonList);
                            break;
                    };
                    CreateStepsOfXEBottom(displaySize);	// step
                    // A narrower range than on the main bottom strip, 128 to 240.
                    // HandleButtonActivatedBottomXE steps it by 8 per click.
                    m_slider.MinValue = 128;
                    m_slider.MaxValue = 240;
                    m_slider.BackgroundImage = "thumb_slider_short.png";
                    m_slider.Tag = (int)ECommands.SLIDERID_ZOOM;
                    m_slider.TickMarksCount = 20;

                    // The builder has replaced the field's default controller. The new one is
                    // reset to 0 and added to the layout here.
                    m_ImageZoomXController.IntValue = 0;
                    Abslayout.Children.Add(m_ImageZoomXController);
                }
                break;
        }
    }

    /// <summary>
    /// Raises ItemClicked with the sender and arguments it receives; does nothing when there are no
    /// subscribers.
    /// </summary>
    private void HandleButtonActivated(object sender, EventArgs e)
    {
        if (ItemClicked != null)
        {
            ItemClicked(sender, e);
        }
    }

    /// <summary>
    /// Click handler for MAINBOTTOM buttons. The listed commands go straight to ItemClicked. The
    /// two zoom buttons change the slider here and then report the slider rather than themselves,
    /// so subscribers see one SLIDERID_ZOOM path for every zoom change.
    /// </summary>
    private void HandleButtonActivatedBottom(object sender, EventArgs e)
    {
        CtmButton button = (CtmButton)sender;
        ECommands command = (ECommands)button.Tag;
        switch (command)
        {
            case ECommands.BUTTONID_LIST:
            case ECommands.BUTTONID_DISP_THUMB:
            case ECommands.BUTTONID_THUMB_H:
            case ECommands.BUTTONID_THUMB_V:
            case ECommands.BUTTONID_IMAGE_COMPARE:
            case ECommands.BUTTONID_IMAGE_COMPARE_SYNC:
            case ECommands.BUTTONID_ORIGINAL_SIZE:
			case ECommands.BUTTONID_FITIN_MW:
            case ECommands.BUTTONID_BRIGHTNESS:
            case ECommands.BUTTONID_FITIN_XW:
            case ECommands.BUTTONID_ORIGINAL_SIZE_XW:
            {
                    HandleButtonActivated(button, e);
                    break;
            }
            case ECommands.BUTTONID_ZOOM_SMALL:
                {
                    // The value change is made in code, so the direct call below raises
                    // ItemClicked with the slider as sender, the same way a drag does.
                    m_slider.Value -= m_slider.TickMarksValue;
                    HandleSliderChanged(m_slider, null);
                    break;
            }
            case ECommands.BUTTONID_ZOOM_LARGE:
                {
                    m_slider.Value += m_slider.TickMarksValue;
                    HandleSliderChanged(m_slider, null);
                    break;
            }
            case ECommands.SLIDERID_ZOOM:
            default:
                break;
        }
    }
    /// <summary>
    /// Click handler for XEBOTTOM buttons. It routes like the main bottom handler, except that the
    /// zoom buttons move the slider by a fixed 8, and the compare and original-size commands reach
    /// no action.
    /// </summary>
    private void HandleButtonActivatedBottomXE(object sender, EventArgs e)
    {
        CtmButton button = (CtmButton)sender;
        ECommands command = (ECommands)button.Tag;

        switch (command)
        {
            case ECommands.BUTTONID_LIST:
            case ECommands.BUTTONID_DISP_THUMB:
            case ECommands.BUTTONID_THUMB_H:
            case ECommands.BUTTONID_THUMB_V:
            case ECommands.BUTTONID_FITIN_MW:
            case ECommands.BUTTONID_BRIGHTNESS:
            case ECommands.BUTTONID_FITIN_XW:
            case ECommands.BUTTONID_ORIGINAL_SIZE_XW:
            {
                HandleButtonActivated(button, e);
                break;
            }
            case ECommands.BUTTONID_ZOOM_SMALL:
                {
                    // Fixed step: starting from 200, one Zoom Small click gives 192 and one Zoom
                    // Large click gives 208.
                    m_slider.Value -= 8;
                    HandleSliderChanged(m_slider, null);
                    break;
                }
            case ECommands.BUTTONID_ZOOM_LARGE:
                {
                    m_slider.Value += 8;
                    HandleSliderChanged(m_slider, null);
                    break;
                }
            case ECommands.SLIDERID_ZOOM:
            case ECommands.BUTTONID_IMAGE_COMPARE:
            case ECommands.BUTTONID_IMAGE_COMPARE_SYNC:
            case ECommands.BUTTONID_ORIGINAL_SIZE:
            default:
                break;
        }
    }

    /// <summary>
    /// Public, so callers can trigger the same notification. It ignores both arguments and always
    /// reports m_slider, which exists only on MAINBOTTOM and XEBOTTOM.
    /// </summary>
    public void HandleSliderChanged(object? sender, EventArgs? e)
    {
        HandleButtonActivated(m_slider!, null);
    }

    /// <summary>
    /// Passes the stepper on as the sender with null arguments, so subscribers identify it by its
    /// Tag.
    /// </summary>
    private void HandleStepValueChanged(object? sender, EventArgs e)
    {
        HandleButtonActivated(sender!, null);
    }

    /// <summary>
    /// Normal MAINTOP builder. It places ten left buttons at a fixed pitch and three right buttons
    /// offset from RightPos, then skins them and builds the update button's caption.
    /// </summary>
    private void CreateItemsOfMainTopNormal(ECommands[] buttonsL, ECommands[] buttonsR)
    {
        Point p = new(8, 6);
        // Positions: index 0 at (8,6), index 1 at (56,9) after the wider first step and a 3-point
        // drop, then every 38 points, ending with index 9 at (360,9).
        for (int i = 0; buttonsL[i] != ECommands.ID_NONE; i++)
        {
            // Only the Normal builders give buttons an explicit 38 by 39 size; the Mid and Large
            // builders leave the size to CtmButton.
            CtmButton button = new(){ WidthRequest = 38, HeightRequest = 39};
            button.Activated += HandleButtonActivated;
            button.Tag = (int)buttonsL[i];
            Abslayout.SetLayoutBounds(button, new Rect(p.X, p.Y, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));
            Abslayout.Children.Add(button);
            m_buttons.Add(button);
            p.X += ((i == 0) ? 48 : 38);
            p.Y += (i == 0) ? 3 : 0;
        }
        SetupButton(m_buttons[0], "image_sv_stay.png", "image_sv_rollover.png", "image_sv_click.png", "image_sv_nonactive.png", "E_STR_TOOLCHIP_SAVEIMAGEAS");
        SetupButton(m_buttons[1], "info_stay.png", "info_rollover.png", "info_click.png", "info_nonactive.png", "E_STR_TOOLCHIP_IMAGEINFO");
        SetupButton(m_buttons[2], "prt_stay.png", "prt_rollover.png", "prt_click.png", "prt_nonactive.png", "E_STR_TOOLCHIP_PRINT");
        SetupButton(m_buttons[3], "slideshow_stay.png", "slideshow_rollover.png", "slideshow_click.png", "slideshow_nonactive.png", "E_STR_TOOLCHIP_SLIDESHOW");
        SetupButton(m_buttons[4], "rotate_l_stay.png", "rotate_l_rollover.png", "rotate_l_click.png", "rotate_l_non_active.png", "E_STR_TOOLCHIP_ROTATE_LEFT");
        SetupButton(m_buttons[5], "rotate_r_stay.png", "rotate_r_rollover.png", "rotate_r_click.png", "rotate_r_non_active.png", "E_STR_TOOLCHIP_ROTATE_RIGHT");
        SetupButton(m_buttons[6], "mono_stay.png", "mono_rollover.png", "mono_click.png", "mono_non_active.png", "E_STR_TOOLCHIP_MONOCHROME_MK");
        SetupButton(m_buttons[7], "mark_stay.png", "mark_rollover.png", "mark_click.png", "mark_non_active.png", "E_STR_TOOLCHIP_MARK");
        SetupButton(m_buttons[8], "lock_stay.png", "lock_rollover.png", "lock_click.png", "lock_non_active.png", "E_STR_TOOLCHIP_LOCK");
        SetupButton(m_buttons[9], "delete_stay.png", "delete_rollover.png", "delete_click.png", "delete_non_active.png", "E_STR_TOOLCHIP_DELETE");

        // Offset from RightPos, not Width. With RightPos 1000 the group starts at 800, and the
        // update button goes to (894, 17) because p.Y is 9 after the left loop.
        p.X = (float)RightPos - 200.0f;
        for (int i = 0; buttonsR[i] != ECommands.ID_NONE; i++)
        {
            CtmButton button = new() { WidthRequest = 38, HeightRequest = 39 };
            button.Activated += HandleButtonActivated;
            button.Tag = (int)buttonsR[i];
            if (i == 0)
            {
                Point p2 = new Point(p.X + 94, p.Y + 8);
                Abslayout.SetLayoutBounds(button, new Rect(p2.X, p2.Y, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));
            }
            else
            {
                Abslayout.SetLayoutBounds(button, new Rect(p.X, p.Y, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));
            }
            Abslayout.Children.Add(button);
            m_buttons.Add(button);
            // Only after the update button: -24 followed by +38 moves the start 14 points right,
            // so review sits at 814 and new review at 852.
            if (i == 0)
            {
                p.X += -24;
            }
            p.X += 38;
        }
        // Picks the update button's tooltip and indicator from m_update. LENS and UPDATE share
        // indicator_3, ON_MEMORY and INVALID share indicator_2, and NULL or any other value gets
        // indicator_1. The small versionbt_s images are the same for every state.
        switch (m_update)
        {
            case DownloadManager.UPDATE_APP.LENS:
                SetupButton(m_buttons[10], "versionbt_s_1.png", "versionbt_s_2.png", "versionbt_s_3.png", "versionbt_s_1.png", "E_STR_TOOLCHIP_EXPLANATION_WHATS_NEW_LENS");
                SetupTitleImage(m_buttons[10], "indicator_3.png");
                break;
            case DownloadManager.UPDATE_APP.UPDATE:
                SetupButton(m_buttons[10], "versionbt_s_1.png", "versionbt_s_2.png", "versionbt_s_3.png", "versionbt_s_1.png", "E_STR_TOOLCHIP_EXPLANATION_WHATS_NEW_UPDATA");
                SetupTitleImage(m_buttons[10], "indicator_3.png");
                break;
            case DownloadManager.UPDATE_APP.ON_MEMORY:
            case DownloadManager.UPDATE_APP.INVALID:
                SetupButton(m_buttons[10], "versionbt_s_1.png", "versionbt_s_2.png", "versionbt_s_3.png", "versionbt_s_1.png", "E_STR_TOOLCHIP_EXPLANATION_WHATS_NEW_DETAIL");
                SetupTitleImage(m_buttons[10], "indicator_2.png");
                break;
            case DownloadManager.UPDATE_APP.NULL:
            default:
                SetupButton(m_buttons[10], "versionbt_s_1.png", "versionbt_s_2.png", "versionbt_s_3.png", "versionbt_s_1.png", "E_STR_TOOLCHIP_EXPLANATION_WHATS_NEW_NONE");
                SetupTitleImage(m_buttons[10], "indicator_1.png");
                break;
        }
        // Builds the update button's caption as a single transparent span with the resource's
        // text, font family and colour at a fixed 10 points; the Mid and Large builders use 11 and
        // 13. The resource lookup must succeed, because the result is dereferenced.
        StringTxtData? S100V100V = Utility.GetStringTxt4Control(StringTextEnums.E_STR_TAB_MICROPHONE_1.ToString());
        FormattedString formattedString = new();
        
        Span span = new Span()
        {
            Text = S100V100V!.Text,
            BackgroundColor = Colors.Transparent,
            FontFamily = S100V100V.StringFont.Family,
            TextColor = S100V100V.StringColor,
            FontSize = 10d,
        };
        formattedString.Spans.Add(span);

        // Set the attributed string on the CtmButton
        m_buttons[10].AttributedTitle.FormattedText = formattedString;
        // Places the caption at (0.75, 0.5) and the indicator cell at (14, 0.5) inside the
        // button's own layout. How those numbers are read depends on the layout flags set on the
        // button's inner Abslayout.
        m_buttons[10].Abslayout.SetLayoutBounds(m_buttons[10].AttributedTitle, new Rect(0.75d, 0.5d, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));
        m_buttons[10].Abslayout.SetLayoutBounds(m_buttons[10].Cell, new Rect(14, 0.5d, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));

        // Indices 11 and 12 are the review and new-review buttons from the right group.
        SetupButton(m_buttons[11], "review_stay.png", "review_rollover.png", "review_click.png", "review_non_active.png", "E_STR_TOOLCHIP_REVIEW");
        SetupButton(m_buttons[12], "open_new_stay.png", "open_new_rollover.png", "open_new_click.png", "open_new_non_active.png", "E_STR_TOOLCHIP_NEW_REVIEW");
    }
    /// <summary>
    /// Restyles the MAINTOP update button at index 10 for the current IconSize and UpdateMode,
    /// using the s, m or l image set. Call it after changing UpdateMode, because that setter
    /// refreshes nothing. The caption is left untouched. On other strip types index 10 is a
    /// different button, for example the 1:1 button on REVIEWTOP.
    /// </summary>
    public void updateBtn()
    {
        ECharIconSize displaySize = IconSize;
        switch (displaySize)
        {
            case ECharIconSize.E_CHARICON_SIZE_NORMAL:
                switch (m_update)
                {
                    case DownloadManager.UPDATE_APP.LENS:
                        SetupButton(m_buttons[10], "versionbt_s_1.png", "versionbt_s_2.png", "versionbt_s_3.png", "versionbt_s_1.png", "E_STR_TOOLCHIP_EXPLANATION_WHATS_NEW_LENS");
                        SetupTitleImage(m_buttons[10], "indicator_3.png");
                        break;
                    case DownloadManager.UPDATE_APP.UPDATE:
                        SetupButton(m_buttons[10], "versionbt_s_1.png", "versionbt_s_2.png", "versionbt_s_3.png", "versionbt_s_1.png", "E_STR_TOOLCHIP_EXPLANATION_WHATS_NEW_UPDATA");
                        SetupTitleImage(m_buttons[10], "indicator_3.png");
                        break;
                    case DownloadManager.UPDATE_APP.ON_MEMORY:
                    case DownloadManager.UPDATE_APP.INVALID:
                        SetupButton(m_buttons[10], "versionbt_s_1.png", "versionbt_s_2.png", "versionbt_s_3.png", "versionbt_s_1.png", "E_STR_TOOLCHIP_EXPLANATION_WHATS_NEW_DETAIL");
                        SetupTitleImage(m_buttons[10], "indicator_2.png");
                        break;
                    case DownloadManager.UPDATE_APP.NULL:
                    default:
                        SetupButton(m_buttons[10], "versionbt_s_1.png", "versionbt_s_2.png", "versionbt_s_3.png", "versionbt_s_1.png", "E_STR_TOOLCHIP_EXPLANATION_WHATS_NEW_NONE");
                        SetupTitleImage(m_buttons[10], "indicator_1.png");
                        break;
                }
                break;
            case ECharIconSize.E_CHARICON_SIZE_MID:
                switch (m_update)
                {
                    case DownloadManager.UPDATE_APP.LENS:
                        SetupButton(m_buttons[10], "versionbt_m_1.png", "versionbt_m_2.png", "versionbt_m_3.png", "versionbt_m_1.png", "E_STR_TOOLCHIP_EXPLANATION_WHATS_NEW_LENS");
                        SetupTitleImage(m_buttons[10], "indicator_3.png");
                        break;
                    case DownloadManager.UPDATE_APP.UPDATE:
                        SetupButton(m_buttons[10], "versionbt_m_1.png", "versionbt_m_2.png", "versionbt_m_3.png", "versionbt_m_1.png", "E_STR_TOOLCHIP_EXPLANATION_WHATS_NEW_UPDATA");
                        SetupTitleImage(m_buttons[10], "indicator_3.png");
                        break;
                    case DownloadManager.UPDATE_APP.ON_MEMORY:
                    case DownloadManager.UPDATE_APP.INVALID:
                        SetupButton(m_buttons[10], "versionbt_m_1.png", "versionbt_m_2.png", "versionbt_m_3.png", "versionbt_m_1.png", "E_STR_TOOLCHIP_EXPLANATION_WHATS_NEW_DETAIL");
                        SetupTitleImage(m_buttons[10], "indicator_2.png");
                        break;
                    case DownloadManager.UPDATE_APP.NULL:
                    default:
                        SetupButton(m_buttons[10], "versionbt_m_1.png", "versionbt_m_2.png", "versionbt_m_3.png", "versionbt_m_1.png", "E_STR_TOOLCHIP_EXPLANATION_WHATS_NEW_NONE");
                        SetupTitleImage(m_buttons[10], "indicator_1.png");
                        break;
                }
                break;
            case ECharIconSize.E_CHARICON_SIZE_LARGE:
                switch (m_update)
                {
                    case DownloadManager.UPDATE_APP.LENS:
                        SetupButton(m_buttons[10], "versionbt_l_1.png", "versionbt_l_2.png", "versionbt_l_3.png", "versionbt_l_1.png", "E_STR_TOOLCHIP_EXPLANATION_WHATS_NEW_LENS");
                        SetupTitleImage(m_buttons[10], "indicator_3.png");
                        break;
                    case DownloadManager.UPDATE_APP.UPDATE:
                        SetupButton(m_buttons[10], "versionbt_l_1.png", "versionbt_l_2.png", "versionbt_l_3.png", "versionbt_l_1.png", "E_STR_TOOLCHIP_EXPLANATION_WHATS_NEW_UPDATA");
                        SetupTitleImage(m_buttons[10], "indicator_3.png");
                        break;
                    case DownloadManager.UPDATE_APP.ON_MEMORY:
                    case DownloadManager.UPDATE_APP.INVALID:
                        SetupButton(m_buttons[10], "versionbt_l_1.png", "versionbt_l_2.png", "versionbt_l_3.png", "versionbt_l_1.png", "E_STR_TOOLCHIP_EXPLANATION_WHATS_NEW_DETAIL");
                        SetupTitleImage(m_buttons[10], "indicator_2.png");
                        break;
                    case DownloadManager.UPDATE_APP.NULL:
                    default:
                        SetupButton(m_buttons[10], "versionbt_l_1.png", "versionbt_l_2.png", "versionbt_l_3.png", "versionbt_l_1.png", "E_STR_TOOLCHIP_EXPLANATION_WHATS_NEW_NONE");
                        SetupTitleImage(m_buttons[10], "indicator_1.png");
                        break;
                }
                break;
        }
    }
    /// <summary>
    /// Same as updateBtn, but for the REVIEWTOP strip, whose update button is index 12. It likewise
    /// changes only images, tooltip and indicator, not the caption.
    /// </summary>
    public void updateBtnRv()
    {
        ECharIconSize displaySize = IconSize;
        switch (displaySize)
        {
            case ECharIconSize.E_CHARICON_SIZE_NORMAL:
                switch (m_update)
                {
                    case DownloadManager.UPDATE_APP.LENS:
                        SetupButton(m_buttons[12], "versionbt_s_1.png", "versionbt_s_2.png", "versionbt_s_3.png", "versionbt_s_1.png", "E_STR_TOOLCHIP_EXPLANATION_WHATS_NEW_LENS");
                        SetupTitleImage(m_buttons[12], "indicator_3.png");
                        break;
                    case DownloadManager.UPDATE_APP.UPDATE:
                        SetupButton(m_buttons[12], "versionbt_s_1.png", "versionbt_s_2.png", "versionbt_s_3.png", "versionbt_s_1.png", "E_STR_TOOLCHIP_EXPLANATION_WHATS_NEW_UPDATA");
                        SetupTitleImage(m_buttons[12], "indicator_3.png");
                        break;
                    case DownloadManager.UPDATE_APP.ON_MEMORY:
                    case DownloadManager.UPDATE_APP.INVALID:
                        SetupButton(m_buttons[12], "versionbt_s_1.png", "versionbt_s_2.png", "versionbt_s_3.png", "versionbt_s_1.png", "E_STR_TOOLCHIP_EXPLANATION_WHATS_NEW_DETAIL");
                        SetupTitleImage(m_buttons[12], "indicator_2.png");
                        break;
                    case DownloadManager.UPDATE_APP.NULL:
                    default:
                        SetupButton(m_buttons[12], "versionbt_s_1.png", "versionbt_s_2.png", "versionbt_s_3.png", "versionbt_s_1.png", "E_STR_TOOLCHIP_EXPLANATION_WHATS_NEW_NONE");
                        SetupTitleImage(m_buttons[12], "indicator_1.png");
                        break;
                }
                break;
            case ECharIconSize.E_CHARICON_SIZE_MID:
                switch (m_update)
                {
                    case DownloadManager.UPDATE_APP.LENS:
                        SetupButton(m_buttons[12], "versionbt_m_1.png", "versionbt_m_2.png", "versionbt_m_3.png", "versionbt_m_1.png", "E_STR_TOOLCHIP_EXPLANATION_WHATS_NEW_LENS");
                        SetupTitleImage(m_buttons[12], "indicator_3.png");
                        break;
                    case DownloadManager.UPDATE_APP.UPDATE:
                        SetupButton(m_buttons[12], "versionbt_m_1.png", "versionbt_m_2.png", "versionbt_m_3.png", "versionbt_m_1.png", "E_STR_TOOLCHIP_EXPLANATION_WHATS_NEW_UPDATA");
                        SetupTitleImage(m_buttons[12], "indicator_3.png");
                        break;
                    case DownloadManager.UPDATE_APP.ON_MEMORY:
                    case DownloadManager.UPDATE_APP.INVALID:
                        SetupButton(m_buttons[12], "versionbt_m_1.png", "versionbt_m_2.png", "versionbt_m_3.png", "versionbt_m_1.png", "E_STR_TOOLCHIP_EXPLANATION_WHATS_NEW_DETAIL");
                        SetupTitleImage(m_buttons[12], "indicator_2.png");
                        break;
                    case DownloadManager.UPDATE_APP.NULL:
                    default:
                        SetupButton(m_buttons[12], "versionbt_m_1.png", "versionbt_m_2.png", "versionbt_m_3.png", "versionbt_m_1.png", "E_STR_TOOLCHIP_EXPLANATION_WHATS_NEW_NONE");
                        SetupTitleImage(m_buttons[12], "indicator_1.png");
                        break;
                }
                break;
            case ECharIconSize.E_CHARICON_SIZE_LARGE:
                switch (m_update)
                {
                    case DownloadManager.UPDATE_APP.LENS:
                        SetupButton(m_buttons[12], "versionbt_l_1.png", "versionbt_l_2.png", "versionbt_l_3.png", "versionbt_l_1.png", "E_STR_TOOLCHIP_EXPLANATION_WHATS_NEW_LENS");
                        SetupTitleImage(m_buttons[12], "indicator_3.png");
                        break;
                    case DownloadManager.UPDATE_APP.UPDATE:
                        SetupButton(m_buttons[12], "versionbt_l_1.png", "versionbt_l_2.png", "versionbt_l_3.png", "versionbt_l_1.png", "E_STR_TOOLCHIP_EXPLANATION_WHATS_NEW_UPDATA");
                        SetupTitleImage(m_buttons[12], "indicator_3.png");
                        break;
                    case DownloadManager.UPDATE_APP.ON_MEMORY:
                    case DownloadManager.UPDATE_APP.INVALID:
                        SetupButton(m_buttons[12], "versionbt_l_1.png", "versionbt_l_2.png", "versionbt_l_3.png", "versionbt_l_1.png", "E_STR_TOOLCHIP_EXPLANATION_WHATS_NEW_DETAIL");
                        SetupTitleImage(m_buttons[12], "indicator_2.png");
                        break;
                    case DownloadManager.UPDATE_APP.NULL:
                    default:
                        SetupButton(m_buttons[12], "versionbt_l_1.png", "versionbt_l_2.png", "versionbt_l_3.png", "versionbt_l_1.png", "E_STR_TOOLCHIP_EXPLANATION_WHATS_NEW_NONE");
                        SetupTitleImage(m_buttons[12], "indicator_1.png");
                        break;
                }
                break;
        }
    }
    /// <summary>
    /// Mid MAINTOP builder using the x125 images. It has the same structure as the Normal builder
    /// with larger pitches, and the right group is offset from Width - 226 instead of RightPos.
    /// </summary>
    private void CreateItemsOfMainTopMid(ECommands[] buttonsL, ECommands[] buttonsR)
    {
        Point p = new Point(5, 4);
        for (int i = 0; buttonsL[i] != ECommands.ID_NONE; i++)
        {
            CtmButton button = new CtmButton();
            button.Activated += HandleButtonActivated;
            button.Tag = (int)buttonsL[i];
            Abslayout.SetLayoutBounds(button, new Rect(p.X, p.Y, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));
            Abslayout.Children.Add(button);
            m_buttons.Add(button);
            // Index 1 lands at (64,6), and every 45 points after that, so index 9 is at (424,6).
            p.X += ((i == 0) ? 59 : 45);
            p.Y += (i == 0) ? 2 : 0;
        }
        SetupButton(m_buttons[0], "x125_image_sv_stay.png", "x125_image_sv_rollover.png", "x125_image_sv_click.png", "x125_image_sv_nonactive.png", "E_STR_TOOLCHIP_SAVEIMAGEAS");
        SetupButton(m_buttons[1], "x125_info_stay.png", "x125_info_rollover.png", "x125_info_click.png", "x125_info_nonactive.png", "E_STR_TOOLCHIP_IMAGEINFO");
        SetupButton(m_buttons[2], "x125_prt_stay.png", "x125_prt_rollover.png", "x125_prt_click.png", "x125_prt_nonactive.png", "E_STR_TOOLCHIP_PRINT");
        SetupButton(m_buttons[3], "x125_slideshow_stay.png", "x125_slideshow_rollover.png", "x125_slideshow_click.png", "x125_slideshow_nonactive.png", "E_STR_TOOLCHIP_SLIDESHOW");
        SetupButton(m_buttons[4], "x125_rotate_l_stay.png", "x125_rotate_l_rollover.png", "x125_rotate_l_click.png", "x125_rotate_l_non_active.png", "E_STR_TOOLCHIP_ROTATE_LEFT");
        SetupButton(m_buttons[5], "x125_rotate_r_stay.png", "x125_rotate_r_rollover.png", "x125_rotate_r_click.png", "x125_rotate_r_non_active.png", "E_STR_TOOLCHIP_ROTATE_RIGHT");
        SetupButton(m_buttons[6], "x125_mono_stay.png", "x125_mono_rollover.png", "x125_mono_click.png", "x125_mono_non_active.png", "E_STR_TOOLCHIP_MONOCHROME_MK");
        SetupButton(m_buttons[7], "x125_mark_stay.png", "x125_mark_rollover.png", "x125_mark_click.png", "x125_mark_non_active.png", "E_STR_TOOLCHIP_MARK");
        SetupButton(m_buttons[8], "x125_lock_stay.png", "x125_lock_rollover.png", "x125_lock_click.png", "x125_lock_non_active.png", "E_STR_TOOLCHIP_LOCK");
        SetupButton(m_buttons[9], "x125_delete_stay.png", "x125_delete_rollover.png", "x125_delete_click.png", "x125_delete_non_active.png", "E_STR_TOOLCHIP_DELETE");

        // With width 1000 the group starts at 774. The update button goes to (894, 17), review to
        // 774 - 23 + 45 = 796, and new review to 841, the same values OnSizeChanged computes for
        // Mid.
        p.X = (float)Width - 226f;
        // Buttons at right area
        for (int i = 0; buttonsR[i] != ECommands.ID_NONE; i++)
        {
            CtmButton button = new CtmButton();
            button.Activated += HandleButtonActivated;
            button.Tag = (int)buttonsR[i];
            if (i == 0)
            {
                Point p2 = new Point(p.X + 120, p.Y + 11);
                Abslayout.SetLayoutBounds(button, new Rect(p2.X, p2.Y, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));
            }
            else
            {
                Abslayout.SetLayoutBounds(button, new Rect(p.X, p.Y, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));
            }
            Abslayout.Children.Add(button);
            m_buttons.Add(button);
            if (i == 0)
            {
                p.X += -23;
            }
            p.X += 45;
        }
        switch (m_update)
        {
            case DownloadManager.UPDATE_APP.LENS:
                SetupButton(m_buttons[10], "versionbt_m_1.png", "versionbt_m_2.png", "versionbt_m_3.png", "versionbt_m_1.png", "E_STR_TOOLCHIP_EXPLANATION_WHATS_NEW_LENS");
                SetupTitleImage(m_buttons[10], "indicator_3.png");
                break;
            case DownloadManager.UPDATE_APP.UPDATE:
                SetupButton(m_buttons[10], "versionbt_m_1.png", "versionbt_m_2.png", "versionbt_m_3.png", "versionbt_m_1.png", "E_STR_TOOLCHIP_EXPLANATION_WHATS_NEW_UPDATA");
                SetupTitleImage(m_buttons[10], "indicator_3.png");
                break;
            case DownloadManager.UPDATE_APP.ON_MEMORY:
            case DownloadManager.UPDATE_APP.INVALID:
                SetupButton(m_buttons[10], "versionbt_m_1.png", "versionbt_m_2.png", "versionbt_m_3.png", "versionbt_m_1.png", "E_STR_TOOLCHIP_EXPLANATION_WHATS_NEW_DETAIL");
                SetupTitleImage(m_buttons[10], "indicator_2.png");
                break;
            case DownloadManager.UPDATE_APP.NULL:
            default:
                SetupButton(m_buttons[10], "versionbt_m_1.png", "versionbt_m_2.png", "versionbt_m_3.png", "versionbt_m_1.png", "E_STR_TOOLCHIP_EXPLANATION_WHATS_NEW_NONE");
                SetupTitleImage(m_buttons[10], "indicator_1.png");
                break;
        }
        StringTxtData? S100V100V = Utility.GetStringTxt4Control(StringTextEnums.E_STR_TAB_MICROPHONE_1.ToString());
        FormattedString formattedString = new();
        Span span = new Span()
        {
            Text = S100V100V!.Text,
            BackgroundColor = Colors.Transparent,
            FontFamily = S100V100V.StringFont.Family,
            TextColor = S100V100V.StringColor,
            FontSize = 11d,
        };
        formattedString.Spans.Add(span);

        // Set the attributed string on the CtmButton
        m_buttons[10].AttributedTitle.FormattedText = formattedString;
        m_buttons[10].Abslayout.SetLayoutBounds(m_buttons[10].AttributedTitle, new Rect(0.75d, 0.5d, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));
        m_buttons[10].Abslayout.SetLayoutBounds(m_buttons[10].Cell, new Rect(14d, 0.5d, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));
        SetupButton(m_buttons[11], "x125_review_stay.png", "x125_review_rollover.png", "x125_review_click.png", "x125_review_non_active.png", "E_STR_TOOLCHIP_REVIEW");
        SetupButton(m_buttons[12], "x125_open_new_stay.png", "x125_open_new_rollover.png", "x125_open_new_click.png", "x125_open_new_non_active.png", "E_STR_TOOLCHIP_NEW_REVIEW");
    }
    /// <summary>
    /// Large MAINTOP builder using the x150 images. Left pitch is 52 after a 71-point first step,
    /// and the right group starts at Width - 227.
    /// </summary>
    private void CreateItemsOfMainTopLarge(ECommands[] buttonsL, ECommands[] buttonsR)
    {
        Point p = new Point(5, 3);
        // Buttons at left area
        for (int i = 0; buttonsL[i] != ECommands.ID_NONE; i++)
        {
            CtmButton button = new CtmButton();
            button.Activated += HandleButtonActivated;
            button.Tag = (int)buttonsL[i];
            Abslayout.SetLayoutBounds(button, new Rect(p.X, p.Y, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));
            Abslayout.Children.Add(button);
            m_buttons.Add(button);
            p.X += ((i == 0) ? 71 : 52);
            // Index 1 lands at (76,4), and index 9 at (492,4).
            p.Y += (i == 0) ? 1 : 0;
        }
        SetupButton(m_buttons[0], "x150_image_sv_stay.png", "x150_image_sv_rollover.png", "x150_image_sv_click.png", "x150_image_sv_nonactive.png", "E_STR_TOOLCHIP_SAVEIMAGEAS");
        SetupButton(m_buttons[1], "x150_info_stay.png", "x150_info_rollover.png", "x150_info_click.png", "x150_info_nonactive.png", "E_STR_TOOLCHIP_IMAGEINFO");
        SetupButton(m_buttons[2], "x150_prt_stay.png", "x150_prt_rollover.png", "x150_prt_click.png", "x150_prt_nonactive.png", "E_STR_TOOLCHIP_PRINT");
        SetupButton(m_buttons[3], "x150_slideshow_stay.png", "x150_slideshow_rollover.png", "x150_slideshow_click.png", "x150_slideshow_nonactive.png", "E_STR_TOOLCHIP_SLIDESHOW");
        SetupButton(m_buttons[4], "x150_rotate_l_stay.png", "x150_rotate_l_rollover.png", "x150_rotate_l_click.png", "x150_rotate_l_non_active.png", "E_STR_TOOLCHIP_ROTATE_LEFT");
        SetupButton(m_buttons[5], "x150_rotate_r_stay.png", "x150_rotate_r_rollover.png", "x150_rotate_r_click.png", "x150_rotate_r_non_active.png", "E_STR_TOOLCHIP_ROTATE_RIGHT");
        SetupButton(m_buttons[6], "x150_mono_stay.png", "x150_mono_rollover.png", "x150_mono_click.png", "x150_mono_non_active.png", "E_STR_TOOLCHIP_MONOCHROME_MK");
        SetupButton(m_buttons[7], "x150_mark_stay.png", "x150_mark_rollover.png", "x150_mark_click.png", "x150_mark_non_active.png", "E_STR_TOOLCHIP_MARK");
        SetupButton(m_buttons[8], "x150_lock_stay.png", "x150_lock_rollover.png", "x150_lock_click.png", "x150_lock_non_active.png", "E_STR_TOOLCHIP_LOCK");
        SetupButton(m_buttons[9], "x150_delete_stay.png", "x150_delete_rollover.png", "x150_delete_click.png", "x150_delete_non_active.png", "E_STR_TOOLCHIP_DELETE");

        // With width 1000 the group starts at 773. The update button goes to (894, 17), review to
        // 773 - 41 + 52 = 784, and new review to 836.
        p.X = (float)Width - 222f - 5f;
        // Buttons at right area
        for (int i = 0; buttonsR[i] != ECommands.ID_NONE; i++)
        {
            CtmButton button = new CtmButton();
            button.Activated += HandleButtonActivated;
            button.Tag = (int)buttonsR[i];
            if (i == 0)
            {
                Point p2 = new Point(p.X + 121, p.Y + 13);
                Abslayout.SetLayoutBounds(button, new Rect(p2.X, p2.Y, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));
            }
            else
            {
                Abslayout.SetLayoutBounds(button, new Rect(p.X, p.Y, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));
            }
            Abslayout.Children.Add(button);
            m_buttons.Add(button);
            if (i == 0)
            {
                p.X += -41;
            }
            p.X += 52;
        }
        switch (m_update)
        {
            case DownloadManager.UPDATE_APP.LENS:
                SetupButton(m_buttons[10], "versionbt_l_1.png", "versionbt_l_2.png", "versionbt_l_3.png", "versionbt_l_1.png", "E_STR_TOOLCHIP_EXPLANATION_WHATS_NEW_LENS");
                SetupTitleImage(m_buttons[10], "indicator_3.png");
                break;
            case DownloadManager.UPDATE_APP.UPDATE:
                SetupButton(m_buttons[10], "versionbt_l_1.png", "versionbt_l_2.png", "versionbt_l_3.png", "versionbt_l_1.png", "E_STR_TOOLCHIP_EXPLANATION_WHATS_NEW_UPDATA");
                SetupTitleImage(m_buttons[10], "indicator_3.png");
                break;
            case DownloadManager.UPDATE_APP.ON_MEMORY:
            case DownloadManager.UPDATE_APP.INVALID:
                SetupButton(m_buttons[10], "versionbt_l_1.png", "versionbt_l_2.png", "versionbt_l_3.png", "versionbt_l_1.png", "E_STR_TOOLCHIP_EXPLANATION_WHATS_NEW_DETAIL");
                SetupTitleImage(m_buttons[10], "indicator_2.png");
                break;
            case DownloadManager.UPDATE_APP.NULL:
            default:
                SetupButton(m_buttons[10], "versionbt_l_1.png", "versionbt_l_2.png", "versionbt_l_3.png", "versionbt_l_1.png", "E_STR_TOOLCHIP_EXPLANATION_WHATS_NEW_NONE");
                SetupTitleImage(m_buttons[10], "indicator_1.png");
                break;
        }
        StringTxtData? S100V100V = Utility.GetStringTxt4Control(StringTextEnums.E_STR_TAB_MICROPHONE_1.ToString());
        FormattedString formattedString = new();
        Span span = new Span()
        {
            Text = S100V100V!.Text,
            BackgroundColor = Colors.Transparent,
            FontFamily = S100V100V.StringFont.Family,
            TextColor = S100V100V.StringColor,
            FontSize = 13d,
        };
        formattedString.Spans.Add(span);

        // Set the attributed string on the CtmButton
        m_buttons[10].AttributedTitle.FormattedText = formattedString;
        m_buttons[10].Abslayout.SetLayoutBounds(m_buttons[10].AttributedTitle, new Rect(0.75d, 0.5d, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));
        m_buttons[10].Abslayout.SetLayoutBounds(m_buttons[10].Cell, new Rect(14d, 0.5d, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));
        SetupButton(m_buttons[11], "x150_review_stay.png", "x150_review_rollover.png", "x150_review_click.png", "x150_review_non_active.png", "E_STR_TOOLCHIP_REVIEW");
        SetupButton(m_buttons[12], "x150_open_new_stay.png", "x150_open_new_rollover.png", "x150_open_new_click.png", "x150_open_new_non_active.png", "E_STR_TOOLCHIP_NEW_REVIEW");
    }
    /// <summary>
    /// Normal MAINBOTTOM builder. It places ten buttons at the fixed points in ps, then adds
    /// on-state images, the zoom slider and two drop-downs. The drop-downs are created and
    /// positioned here, but CreateItems adds them to the layout.
    /// </summary>
    private void CreateItemsOfMainBottomNormal(ECommands[] buttons)
    {
        // Indexed by position in the command list, not by screen order. The trailing notes say
        // which button each point belongs to.
        Point[] ps = {
        new(29, 10),		// Small thumbnail
        new(172, 10),		// Large thumbnail
        new(210, 10),		// List thumbnail
        new(283, 10),		// Thumb display mode
        new(321, 10),		// Thumb quick view horizontal display mode
        new(359, 10),		// Thumb quick view vertical display mode
        new(658, 13),		// Fit in monitor frame
        new(430, 10),		// Image Compare
        new(468, 13),		// Image Compare Synchronization Zoom
        new(687, 13) }; 	// Original Size
        // Bottom buttons go to HandleButtonActivatedBottom rather than straight to ItemClicked, so
        // the zoom buttons can drive the slider.
        for (int i = 0; buttons[i] != ECommands.ID_NONE; i++)
        {
            CtmButton button = new() { WidthRequest = 38, HeightRequest = 39 };
            button.Activated += HandleButtonActivatedBottom;
            button.Tag = (int)buttons[i];
            Abslayout.SetLayoutBounds(button, new Rect(ps[i].X, ps[i].Y, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));
            Abslayout.Children.Add(button);
            m_buttons.Add(button);
        }

        SetupButton(m_buttons[0], "thumb_small_stay.png", "thumb_small_rollover.png", "thumb_small_click.png", "thumb_small_non_active.png", "E_STR_TOOLCHIP_THUMB_SMALL");
        SetupButton(m_buttons[1], "thumb_large_stay.png", "thumb_large_rollover.png", "thumb_large_click.png", "thumb_large_non_active.png", "E_STR_TOOLCHIP_THUMB_LARGE");
        // For the list and thumb-mode buttons the down image is the _on_stay variant, where other
        // buttons use a _click image.
        SetupButton(m_buttons[2], "thumb_list_stay.png", "thumb_list_rollover.png", "thumb_list_on_stay.png", "thumb_list_non_active.png", "E_STR_TOOLCHIP_THUMB_LIST");
        SetupButton(m_buttons[3], "thumb_o_stay.png", "thumb_o_rollover.png", "thumb_o_on_stay.png", "thumb_o_non_active.png", "E_STR_TOOLCHIP_THUMB_MODE_THUMB");
        SetupButton(m_buttons[4], "thumb_h_stay.png", "thumb_h_rollover.png", "thumb_h_on_stay.png", "thumb_h_non_active.png", "E_STR_TOOLCHIP_THUMB_MODE_QUICK_HORIZONTAL");
        SetupButton(m_buttons[5], "thumb_v_stay.png", "thumb_v_rollover.png", "thumb_v_on_stay.png", "thumb_v_non_active.png", "E_STR_TOOLCHIP_THUMB_MODE_QUICK_VERTICAL");
        SetupButton(m_buttons[6], "fitin_stay.png", "fitin_rollover.png", "fitin_click.png", "fitin_nonactive.png", "E_STR_TOOLCHIP_FITIN");
        SetupButton(m_buttons[7], "compare_stay.png", "compare_rollover.png", "compare_click.png", "compare_stay.png", "E_STR_TOOLCHIP_QUICK_VIEW_DOUBLE");
        SetupButton(m_buttons[8], "link_stay.png", "link_rollover.png", "link_click.png", "link_nonactive.png", "E_STR_TOOLCHIP_QUICK_VIEW_SYNCHRONIZE");
        SetupButton(m_buttons[9], "a_1_1_stay.png", "a_1_1_rollover.png", "a_1_1_click.png", "a_1_1_nonactive.png", "E_STR_TOOLCHIP_QUICK_VIEW_ACTUAL_SIZE");
    
		// Adds a second image set to buttons 2, 3, 4, 5, 7 and 8: the on image, its rollover, and
		// the button's plain stay image as the third argument.
		AppDelegate appDelegate = (UIApplication.SharedApplication.Delegate as AppDelegate)!;
        appDelegate.SetupButtonImageOn(m_buttons![2], "thumb_list_on_stay.png", "thumb_list_on_rollover.png", "thumb_list_stay.png");
        appDelegate.SetupButtonImageOn(m_buttons[3], "thumb_o_on_stay.png", "thumb_o_on_rollover.png", "thumb_o_stay.png");
        appDelegate.SetupButtonImageOn(m_buttons[4], "thumb_h_on_stay.png", "thumb_h_on_rollover.png", "thumb_h_stay.png");
        appDelegate.SetupButtonImageOn(m_buttons[5], "thumb_v_on_stay.png", "thumb_v_on_rollover.png", "thumb_v_stay.png");
        appDelegate.SetupButtonImageOn(m_buttons[7], "compare_on.png", "compare_on_rollover.png", "compare_stay.png");
        appDelegate.SetupButtonImageOn(m_buttons[8], "link_on.png", "link_on_rollover.png", "link_stay.png");
        // Slider
        
        m_slider = new CtmSlider2();
	    // Slider changes go to ItemClicked with the slider as sender.
	    m_slider.HandleSliderValueChange += HandleSliderChanged;
        // Placed between the zoom buttons, since x 62 lies between 29 and 172. The width is 100
        // plus the slider frame margin on each side, and the height is 14.
        Abslayout.SetLayoutBounds(m_slider, new Rect(62, 21, 100 + CtmSlider.kFrameMargin * 2, 14));
        Abslayout.Add(m_slider);
        
        // The IMAGECOMPARE drop-down sits at x 489, just right of the sync button at 468. The ZOOM
        // drop-down at 708 is just right of the original-size button at 687.
        m_ImageCompareController = new DropDownlistCtrl(DropDownlistCtrl.TYPES.IMAGECOMPARE);
        Abslayout.SetLayoutBounds(m_ImageCompareController, new Rect(489, 3, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));

        m_ImageZoomController = new DropDownlistCtrl(DropDownlistCtrl.TYPES.ZOOM);
        Abslayout.SetLayoutBounds(m_ImageZoomController, new Rect(708, 3, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));
    }
    /// <summary>
    /// Mid MAINBOTTOM builder with x125 images. Its layout follows the Normal builder, with the
    /// points stretched for the larger icons.
    /// </summary>
    private void CreateItemsOfMainBottomMid(ECommands[] buttons)
    {
        var ps = new Point[]
        {
            new Point(25, 7),		// Small thumbnail
            new Point(177, 7),		// Large thumbnail
            new Point(222, 7),		// List thumbnail
            new Point(294, 7),		// Thumb display mode
            new Point(339, 7),		// Thumb quick view horizontal display mode
            new Point(384, 7),		// Thumb quick view vertical display mode
            new Point(715, 12),		// Fit in monitor frame
            new Point(455, 7),		// Image Compare
            new Point(504, 12),		// Image Compare Synchronization Zoom
            new Point(751, 12)		// Original Size
        };
        for (int i = 0; buttons[i] != ECommands.ID_NONE; i++)
        {
            CtmButton button = new CtmButton();
            button.Activated += HandleButtonActivatedBottom;
            button.Tag = (int)buttons[i];
            Abslayout.SetLayoutBounds(button, new Rect(ps[i].X, ps[i].Y, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));
            Abslayout.Children.Add(button);
            m_buttons.Add(button);
        }
        SetupButton(m_buttons[0], "x125_thumb_small_stay.png", "x125_thumb_small_rollover.png", "x125_thumb_small_click.png", "x125_thumb_small_non_active.png", "E_STR_TOOLCHIP_THUMB_SMALL");
        SetupButton(m_buttons[1], "x125_thumb_large_stay.png", "x125_thumb_large_rollover.png", "x125_thumb_large_click.png", "x125_thumb_large_non_active.png", "E_STR_TOOLCHIP_THUMB_LARGE");
        SetupButton(m_buttons[2], "x125_thumb_list_stay.png", "x125_thumb_list_rollover.png", "x125_thumb_list_on_stay.png", "x125_thumb_list_non_active.png", "E_STR_TOOLCHIP_THUMB_LIST");
        SetupButton(m_buttons[3], "x125_thumb_o_stay.png", "x125_thumb_o_rollover.png", "x125_thumb_o_on_stay.png", "x125_thumb_o_non_active.png", "E_STR_TOOLCHIP_THUMB_MODE_THUMB");
        SetupButton(m_buttons[4], "x125_thumb_h_stay.png", "x125_thumb_h_rollover.png", "x125_thumb_h_on_stay.png", "x125_thumb_h_non_active.png", "E_STR_TOOLCHIP_THUMB_MODE_QUICK_HORIZONTAL");
        SetupButton(m_buttons[5], "x125_thumb_v_stay.png", "x125_thumb_v_rollover.png", "x125_thumb_v_on_stay.png", "x125_thumb_v_non_active.png", "E_STR_TOOLCHIP_THUMB_MODE_QUICK_VERTICAL");
        SetupButton(m_buttons[6], "x125_fitin_stay.png", "x125_fitin_rollover.png", "x125_fitin_click.png", "x125_fitin_nonactive.png", "E_STR_TOOLCHIP_FITIN");
        SetupButton(m_buttons[7], "x125_compare_stay.png", "x125_compare_rollover.png", "x125_compare_click.png", "x125_compare_stay.png", "E_STR_TOOLCHIP_QUICK_VIEW_DOUBLE");
        SetupButton(m_buttons[8], "x125_link_stay.png", "x125_link_rollover.png", "x125_link_click.png", "x125_link_nonactive.png", "E_STR_TOOLCHIP_QUICK_VIEW_SYNCHRONIZE");
        SetupButton(m_buttons[9], "x125_1_1_stay.png", "x125_1_1_rollover.png", "x125_1_1_click.png", "x125_1_1_nonactive.png", "E_STR_TOOLCHIP_QUICK_VIEW_ACTUAL_SIZE");
    
		AppDelegate appDelegate = (UIApplication.SharedApplication.Delegate as AppDelegate)!;
        appDelegate.SetupButtonImageOn(m_buttons![2], "x125_thumb_list_on_stay.png", "x125_thumb_list_on_rollover.png", "x125_thumb_list_stay.png");
        appDelegate.SetupButtonImageOn(m_buttons[3], "x125_thumb_o_on_stay.png", "x125_thumb_o_on_rollover.png", "x125_thumb_o_stay.png");
        appDelegate.SetupButtonImageOn(m_buttons[4], "x125_thumb_h_on_stay.png", "x125_thumb_h_on_rollover.png", "x125_thumb_h_stay.png");
        appDelegate.SetupButtonImageOn(m_buttons[5], "x125_thumb_v_on_stay.png", "x125_thumb_v_on_rollover.png", "x125_thumb_v_stay.png");
        appDelegate.SetupButtonImageOn(m_buttons[7], "x125_compare_on.png", "x125_compare_on_rollover.png", "x125_compare_stay.png");
        appDelegate.SetupButtonImageOn(m_buttons[8], "x125_link_on.png", "x125_link_on_rollover.png", "x125_link_stay.png");
        // Slider
        
        m_slider = new CtmSlider2();
        m_slider.HandleSliderValueChange += HandleSliderChanged;
        // The slider sits at (69,23), between the small (25) and large (177) zoom buttons.
        Abslayout.SetLayoutBounds(m_slider, new Rect(69, 23, 100 + CtmSlider.kFrameMargin * 2, 14));
        Abslayout.Add(m_slider);

        // The Mid and Large builders pass their icon size to the drop-down constructor; the Normal
        // builder uses the constructor without one.
        m_ImageCompareController = new DropDownlistCtrl(DropDownlistCtrl.TYPES.IMAGECOMPARE, ECharIconSize.E_CHARICON_SIZE_MID);
        Abslayout.SetLayoutBounds(m_ImageCompareController, new Rect(538f, 18, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));

        m_ImageZoomController = new DropDownlistCtrl(DropDownlistCtrl.TYPES.ZOOM, ECharIconSize.E_CHARICON_SIZE_MID);
        Abslayout.SetLayoutBounds(m_ImageZoomController, new Rect(787f, 18f, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));
    }
    /// <summary>
    /// Large MAINBOTTOM builder with x150 images. The ps order again follows the command list, so
    /// fit-in (index 6) lies at x 800, right of the compare buttons.
    /// </summary>
    private void CreateItemsOfMainBottomLarge(ECommands[] buttons)
    {
        Point[] ps =
        {
            new Point(24, 7),		// Small thumbnail
            new Point(185, 7),		// Large thumbnail
            new Point(238, 7),		// List thumbnail
            new Point(320, 7),		// Thumb display mode
            new Point(373, 7),		// Thumb quick view horizontal display mode
            new Point(426, 7),		// Thumb quick view vertical display mode
            new Point(800, 15),		// Fit in monitor frame
            new Point(508, 7),		// Image Compare
            new Point(562, 15),		// Image Compare Synchronization Zoom
            new Point(840, 15)		// Original Size
        };
        for (int i = 0; buttons[i] != ECommands.ID_NONE; i++)
        {
            CtmButton button = new CtmButton();
            button.Activated += HandleButtonActivatedBottom;
            button.Tag = (int)buttons[i];
            Abslayout.SetLayoutBounds(button, new Rect(ps[i].X, ps[i].Y, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));
            Abslayout.Children.Add(button);
            m_buttons.Add(button);
        }

        SetupButton(m_buttons[0], "x150_thumb_small_stay.png", "x150_thumb_small_rollover.png", "x150_thumb_small_click.png", "x150_thumb_small_non_active.png", "E_STR_TOOLCHIP_THUMB_SMALL");
        SetupButton(m_buttons[1], "x150_thumb_large_stay.png", "x150_thumb_large_rollover.png", "x150_thumb_large_click.png", "x150_thumb_large_non_active.png", "E_STR_TOOLCHIP_THUMB_LARGE");
        SetupButton(m_buttons[2], "x150_thumb_list_stay.png", "x150_thumb_list_rollover.png", "x150_thumb_list_on_stay.png", "x150_thumb_list_non_active.png", "E_STR_TOOLCHIP_THUMB_LIST");
        SetupButton(m_buttons[3], "x150_thumb_o_stay.png", "x150_thumb_o_rollover.png", "x150_thumb_o_on_stay.png", "x150_thumb_o_non_active.png", "E_STR_TOOLCHIP_THUMB_MODE_THUMB");
        SetupButton(m_buttons[4], "x150_thumb_h_stay.png", "x150_thumb_h_rollover.png", "x150_thumb_h_on_stay.png", "x150_thumb_h_non_active.png", "E_STR_TOOLCHIP_THUMB_MODE_QUICK_HORIZONTAL");
        SetupButton(m_buttons[5], "x150_thumb_v_stay.png", "x150_thumb_v_rollover.png", "x150_thumb_v_on_stay.png", "x150_thumb_v_non_active.png", "E_STR_TOOLCHIP_THUMB_MODE_QUICK_VERTICAL");
        SetupButton(m_buttons[6], "x150_fitin_stay.png", "x150_fitin_rollover.png", "x150_fitin_click.png", "x125_fitin_nonactive.png", "E_STR_TOOLCHIP_FITIN");
        SetupButton(m_buttons[7], "x150_compare_stay.png", "x150_compare_rollover.png", "x150_compare_click.png", "x150_compare_stay.png", "E_STR_TOOLCHIP_QUICK_VIEW_DOUBLE");
        SetupButton(m_buttons[8], "x150_link_stay.png", "x150_link_rollover.png", "x150_link_click.png", "x150_link_nonactive.png", "E_STR_TOOLCHIP_QUICK_VIEW_SYNCHRONIZE");
        SetupButton(m_buttons[9], "x150_1_1_stay.png", "x150_1_1_rollover.png", "x150_1_1_click.png", "x150_1_1_nonactive.png", "E_STR_TOOLCHIP_QUICK_VIEW_ACTUAL_SIZE");

		AppDelegate appDelegate = (UIApplication.SharedApplication.Delegate as AppDelegate)!;
        appDelegate.SetupButtonImageOn(m_buttons![2], "x150_thumb_list_on_stay.png", "x150_thumb_list_on_rollover.png", "x150_thumb_list_stay.png");
        appDelegate.SetupButtonImageOn(m_buttons[3], "x150_thumb_o_on_stay.png", "x150_thumb_o_on_rollover.png", "x150_thumb_o_stay.png");
        appDelegate.SetupButtonImageOn(m_buttons[4], "x150_thumb_h_on_stay.png", "x150_thumb_h_on_rollover.png", "x150_thumb_h_stay.png");
        appDelegate.SetupButtonImageOn(m_buttons[5], "x150_thumb_v_on_stay.png", "x150_thumb_v_on_rollover.png", "x150_thumb_v_stay.png");
        appDelegate.SetupButtonImageOn(m_buttons[7], "x150_compare_on.png", "x150_compare_on_rollover.png", "x150_compare_stay.png");
        appDelegate.SetupButtonImageOn(m_buttons[8], "x150_link_on.png", "x150_link_on_rollover.png", "x150_link_stay.png");
        // Slider
        
        m_slider = new CtmSlider2();
        m_slider.HandleSliderValueChange += HandleSliderChanged;
        Abslayout.SetLayoutBounds(m_slider, new Rect(75, 26, 100 + CtmSlider.kFrameMargin * 2, 14));
        Abslayout.Add(m_slider);

        m_ImageCompareController = new DropDownlistCtrl(DropDownlistCtrl.TYPES.IMAGECOMPARE, ECharIconSize.E_CHARICON_SIZE_LARGE);
        Abslayout.SetLayoutBounds(m_ImageCompareController, new Rect(606, 24, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));
        
        m_ImageZoomController = new DropDownlistCtrl(DropDownlistCtrl.TYPES.ZOOM, ECharIconSize.E_CHARICON_SIZE_LARGE);
        Abslayout.SetLayoutBounds(m_ImageZoomController, new Rect(882, 24, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));
    }
    /// <summary>
    /// Normal REVIEWTOP builder. It places eight left buttons, four centre buttons at fixed points,
    /// and three right buttons offset from Width, then skins them and builds the update button's
    /// caption.
    /// </summary>
    private void CreateButtonsOfReviewTopNormal(ECommands[] buttonsL, ECommands[] buttonsC, ECommands[] buttonsR)
    {
        // Starts at (6,6) after subtracting the marginL values. Index 1 goes to (53,7), and a
        // 31-point pitch then puts index 7 at (239,7).
        Point p = new Point(9 - marginL_X, 8 - marginL_Y);
        for (int i = 0; buttonsL[i] != ECommands.ID_NONE; i++)
        {
            CtmButton button = new CtmButton();
            button.Activated += HandleButtonActivated;
            button.Tag = (int)buttonsL[i];
            Abslayout.SetLayoutBounds(button, new Rect(p.X, p.Y, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));
            Abslayout.Children.Add(button);
            m_buttons.Add(button);
            p.X += ((i == 0) ? 47 : 31);
            p.Y += (i == 0) ? 1 : 0;
        }
        SetupButton(m_buttons[0], "image_sv_stay.png", "image_sv_rollover.png", "image_sv_click.png", "image_sv_nonactive.png", "E_STR_TOOLCHIP_SAVEIMAGEAS");
        SetupButton(m_buttons[1], "info_rv_stay.png", "info_rv_rollover.png", "info_rv_click.png", "info_rv_nonactive.png", "E_STR_TOOLCHIP_IMAGEINFO");
        SetupButton(m_buttons[2], "prt_rv_stay.png", "prt_rv_rollover.png", "prt_rv_click.png", "prt_rv_nonactive.png", "E_STR_TOOLCHIP_PRINT");
        SetupButton(m_buttons[3], "rotatel_rv_stay.png", "rotatel_rv_rollover.png", "rotatel_rv_click.png", "rotatel_rv_nonactive.png", "E_STR_TOOLCHIP_ROTATE_LEFT");
        SetupButton(m_buttons[4], "rotater_rv_stay.png", "rotater_rv_rollover.png", "rotater_rv_click.png", "rotater_rv_nonactive.png", "E_STR_TOOLCHIP_ROTATE_RIGHT");
        SetupButton(m_buttons[5], "mark_rv_stay.png", "mark_rv_rollover.png", "mark_rv_click.png", "mark_rv_nonactive.png", "E_STR_TOOLCHIP_MARK");
        SetupButton(m_buttons[6], "lock_rv_stay.png", "lock_rv_rollover.png", "lock_rv_click.png", "lock_rv_nonactive.png", "E_STR_TOOLCHIP_LOCK");
        SetupButton(m_buttons[7], "delete_rv_stay.png", "delete_rv_rollover.png", "delete_rv_click.png", "delete_rv_nonactive.png", "E_STR_TOOLCHIP_DELETE");
        // Centre points after margins: full-res (579,6), fit-in (612,7), 1:1 (642,7), and the
        // loupe at (642,34) under the 1:1 button.
        Point[] pc =
        { new(581 - marginM_X, 9 - marginM_Y),
          new(614 - marginS_X, 9 - marginS_Y),
          new(644 - marginS_X, 9 - marginS_Y),
          new(644 - marginS_X, 36 - marginS_Y) };

        for (int i = 0; buttonsC[i] != ECommands.ID_NONE; i++)
        {
            CtmButton button = new CtmButton();
            button.Activated += HandleButtonActivated;
            button.Tag = (int)buttonsC[i];
            Abslayout.SetLayoutBounds(button, new Rect(pc[i].X, pc[i].Y, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));
            Abslayout.Children.Add(button);
            m_buttons.Add(button);
        }
        SetupButton(m_buttons[8], "fullres_stay.png", "fullres_rollover.png", "fullres_click.png", "fullres_nonactive.png", "E_STR_TOOLCHIP_EXPLANATION_FULLRES");
        SetupButton(m_buttons[9], "fitin_stay.png", "fitin_rollover.png", "fitin_click.png", "fitin_nonactive.png", "E_STR_TOOLCHIP_FITIN");
        SetupButton(m_buttons[10], "a_1_1_stay.png", "a_1_1_rollover.png", "a_1_1_click.png", "a_1_1_nonactive.png", "E_STR_THUMB_DISP_ORIGINAL_SIZE");
        SetupButton(m_buttons[11], "loupe_stay.png", "loupe_rollover.png", "loupe_click.png", "loupe_nonactive.png", "E_STR_TOOLCHIP_LOUPE");
        (UIApplication.SharedApplication.Delegate as AppDelegate)!.SetupButtonImageOn(m_buttons[11], "loupe_on.png", "loupe_rollover.png", "loupe_stay.png");

        // The group starts at width - 69, which is 931 for width 1000, the same value
        // OnSizeChanged computes for this size.
        p.X = (float)Width - 70 - marginM_X + 3;
        // Buttons at right area
        for (int i = 0; buttonsR[i] != ECommands.ID_NONE; i++)
        {
            CtmButton button = new CtmButton();
            button.Activated += HandleButtonActivated;
            button.Tag = (int)buttonsR[i];
            if (i == 0)
            {
                {
                    // The update button sits one row down, at (892, 40) for width 1000, because
                    // p.Y is 7 here.
                    var p2 = new Point(p.X - 39, p.Y + 33);
                    Abslayout.SetLayoutBounds(button, new Rect(p2.X, p2.Y, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));
                }
            }
            else
            {
                Abslayout.SetLayoutBounds(button, new Rect(p.X, p.Y, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));
            }
            Abslayout.Children.Add(button);
            m_buttons.Add(button);
            // The update button does not advance the start position, so guide takes 931 and the
            // adjustment palette takes 962.
            if (i != 0)
            {
                p.X += 31;
            }
        }

        switch (m_update)
        {
            case DownloadManager.UPDATE_APP.LENS:
                SetupButton(m_buttons[12], "versionbt_s_1.png", "versionbt_s_2.png", "versionbt_s_3.png", "versionbt_s_1.png", "E_STR_TOOLCHIP_EXPLANATION_WHATS_NEW_LENS");
                SetupTitleImage(m_buttons[12], "indicator_3.png");
                break;
            case DownloadManager.UPDATE_APP.UPDATE:
                SetupButton(m_buttons[12], "versionbt_s_1.png", "versionbt_s_2.png", "versionbt_s_3.png", "versionbt_s_1.png", "E_STR_TOOLCHIP_EXPLANATION_WHATS_NEW_UPDATA");
                SetupTitleImage(m_buttons[12], "indicator_3.png");
                break;
            case DownloadManager.UPDATE_APP.ON_MEMORY:
            case DownloadManager.UPDATE_APP.INVALID:
                SetupButton(m_buttons[12], "versionbt_s_1.png", "versionbt_s_2.png", "versionbt_s_3.png", "versionbt_s_1.png", "E_STR_TOOLCHIP_EXPLANATION_WHATS_NEW_DETAIL");
                SetupTitleImage(m_buttons[12], "indicator_2.png");
                break;
            case DownloadManager.UPDATE_APP.NULL:
            default:
                SetupButton(m_buttons[12], "versionbt_s_1.png", "versionbt_s_2.png", "versionbt_s_3.png", "versionbt_s_1.png", "E_STR_TOOLCHIP_EXPLANATION_WHATS_NEW_NONE");
                SetupTitleImage(m_buttons[12], "indicator_1.png");
                break;
        }
        StringTxtData? S100V100V = Utility.GetStringTxt4Control(StringTextEnums.E_STR_TAB_MICROPHONE_1.ToString());
        FormattedString formattedString = new();
        // The Normal review caption keeps the resource's own font size, whereas the main top
        // builders and the Mid and Large review builders fix it.
        Span span = new Span()
        {
            Text = S100V100V!.Text,
            BackgroundColor = Colors.Transparent,
            FontFamily = S100V100V.StringFont.Family,
            TextColor = S100V100V.StringColor,
            FontSize = S100V100V.StringFont.Size,
        };
        formattedString.Spans.Add(span);

        // Set the attributed string on the CtmButton
        m_buttons[12].AttributedTitle.FormattedText = formattedString;
        m_buttons[12].Abslayout.SetLayoutBounds(m_buttons[12].AttributedTitle, new Rect(0.75d, 0.5d, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));
        m_buttons[12].Abslayout.SetLayoutBounds(m_buttons[12].Cell, new Rect(14d, 0.5d, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));

        SetupButton(m_buttons[13], "dispguide_stay.png", "dispguide_rollover.png", "dispguide_click.png", "dispguide_nonactive.png", "E_STR_TOOLCHIP_DISPGUIDE");
        SetupButton(m_buttons[14], "adjpal_stay.png", "adjpal_rollover.png", "adjpal_click.png", "adjpal_nonactive.png", "E_STR_TOOLCHIP_ADJ_PALETTE");
    }
    /// <summary>
    /// Mid REVIEWTOP builder with x125 images. Its structure matches the Normal builder, with a
    /// 39-point pitch and no drop after the first left button.
    /// </summary>
    private void CreateButtonsOfReviewTopMid(ECommands[] buttonsL, ECommands[] buttonsC, ECommands[] buttonsR)
    {
        // Starts at (6,5). Index 1 goes to (61,5) and index 7 to (295,5).
        Point p = new Point(9 - marginL_X, 7 - marginL_Y);
        for (int i = 0; buttonsL[i] != ECommands.ID_NONE; i++)
        {
            CtmButton button = new CtmButton();
            button.Activated += HandleButtonActivated;
            button.Tag = (int)buttonsL[i];
            Abslayout.SetLayoutBounds(button, new Rect(p.X, p.Y, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));
            Abslayout.Children.Add(button);
            m_buttons.Add(button);
            p.X += ((i == 0) ? 55 : 39);
        }
        SetupButton(m_buttons[0], "x125_image_sv_stay.png", "x125_image_sv_rollover.png", "x125_image_sv_click.png", "x125_image_sv_nonactive.png", "E_STR_TOOLCHIP_SAVEIMAGEAS");
        SetupButton(m_buttons[1], "x125_info_rv_stay.png", "x125_info_rv_rollover.png", "x125_info_rv_click.png", "x125_info_rv_nonactive.png", "E_STR_TOOLCHIP_IMAGEINFO");
        SetupButton(m_buttons[2], "x125_prt_rv_stay.png", "x125_prt_rv_rollover.png", "x125_prt_rv_click.png", "x125_prt_rv_nonactive.png", "E_STR_TOOLCHIP_PRINT");
        SetupButton(m_buttons[3], "x125_rotatel_rv_stay.png", "x125_rotatel_rv_rollover.png", "x125_rotatel_rv_click.png", "x125_rotatel_rv_nonactive.png", "E_STR_TOOLCHIP_ROTATE_LEFT");
        SetupButton(m_buttons[4], "x125_rotater_rv_stay.png", "x125_rotater_rv_rollover.png", "x125_rotater_rv_click.png", "x125_rotater_rv_nonactive.png", "E_STR_TOOLCHIP_ROTATE_RIGHT");
        SetupButton(m_buttons[5], "x125_mark_rv_stay.png", "x125_mark_rv_rollover.png", "x125_mark_rv_click.png", "x125_mark_rv_nonactive.png", "E_STR_TOOLCHIP_MARK");
        SetupButton(m_buttons[6], "x125_lock_rv_stay.png", "x125_lock_rv_rollover.png", "x125_lock_rv_click.png", "x125_lock_rv_nonactive.png", "E_STR_TOOLCHIP_LOCK");
        SetupButton(m_buttons[7], "x125_delete_rv_stay.png", "x125_delete_rv_rollover.png", "delete_rv_click.png", "x125_delete_rv_nonactive.png", "E_STR_TOOLCHIP_DELETE");
        // Centre points after margins: (703,4), (742,5), (775,5), and the loupe below at (775,38).
        Point[] pc = 
        { new(705 - marginM_X, 7 - marginM_Y),
          new(744 - marginS_X, 7 - marginS_Y),
          new(777 - marginS_X, 7 - marginS_Y),
          new(777 - marginS_X, 40 - marginS_Y)};

        for (int i = 0; buttonsC[i] != ECommands.ID_NONE; i++)
        {
            CtmButton button = new CtmButton();
            button.Activated += HandleButtonActivated;
            button.Tag = (int)buttonsC[i];
            Abslayout.SetLayoutBounds(button, new Rect(pc[i].X, pc[i].Y, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));
            Abslayout.Children.Add(button);
            m_buttons.Add(button);
        }
        SetupButton(m_buttons[8], "x125_fullres_stay.png", "x125_fullres_rollover.png", "x125_fullres_click.png", "x125_fullres_nonactive.png", "E_STR_TOOLCHIP_EXPLANATION_FULLRES");
        SetupButton(m_buttons[9], "x125_fitin_stay.png", "x125_fitin_rollover.png", "x125_fitin_click.png", "x125_fitin_nonactive.png", "E_STR_TOOLCHIP_FITIN");
        SetupButton(m_buttons[10], "x125_1_1_stay.png", "x125_1_1_rollover.png", "x125_1_1_click.png", "x125_1_1_nonactive.png", "E_STR_THUMB_DISP_ORIGINAL_SIZE");
        SetupButton(m_buttons[11], "x125_loupe_stay.png", "x125_loupe_rollover.png", "x125_loupe_click.png", "x125_loupe_nonactive.png", "E_STR_TOOLCHIP_LOUPE");
        (UIApplication.SharedApplication.Delegate as AppDelegate)!.SetupButtonImageOn(m_buttons[11], "x125_loupe_on.png", "x125_loupe_rollover.png", "x125_loupe_stay.png");
        // The right group sits one point above the left row, at Y 4.
        p.Y -= 1;
        // The group starts at width - 84, which is 916 for width 1000.
        p.X = (float)Width - 82 - marginM_X;
        // Buttons at right area
        for (int i = 0; buttonsR[i] != ECommands.ID_NONE; i++)
        {
            CtmButton button = new CtmButton();
            button.Activated += HandleButtonActivated;
            button.Tag = (int)buttonsR[i];
            if (i == 0)
            {
                // The update button goes to (892, 45) for width 1000. Guide then takes 916 and the
                // palette takes 955.
                var p2 = new Point(p.X - 24, p.Y + 41);
                Abslayout.SetLayoutBounds(button, new Rect(p2.X, p2.Y, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));
            }
            else
            {
                Abslayout.SetLayoutBounds(button, new Rect(p.X, p.Y, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));
            }
            Abslayout.Children.Add(button);
            m_buttons.Add(button);
            if (i != 0)
            {
                p.X += 39;
            }
        }
        switch (m_update)
        {
            case DownloadManager.UPDATE_APP.LENS:
                SetupButton(m_buttons[12], "versionbt_m_1.png", "versionbt_m_2.png", "versionbt_m_3.png", "versionbt_m_1.png", "E_STR_TOOLCHIP_EXPLANATION_WHATS_NEW_LENS");
                SetupTitleImage(m_buttons[12], "indicator_3.png");
                break;
            case DownloadManager.UPDATE_APP.UPDATE:
                SetupButton(m_buttons[12], "versionbt_m_1.png", "versionbt_m_2.png", "versionbt_m_3.png", "versionbt_m_1.png", "E_STR_TOOLCHIP_EXPLANATION_WHATS_NEW_UPDATA");
                SetupTitleImage(m_buttons[12], "indicator_3.png");
                break;
            case DownloadManager.UPDATE_APP.ON_MEMORY:
            case DownloadManager.UPDATE_APP.INVALID:
                SetupButton(m_buttons[12], "versionbt_m_1.png", "versionbt_m_2.png", "versionbt_m_3.png", "versionbt_m_1.png", "E_STR_TOOLCHIP_EXPLANATION_WHATS_NEW_DETAIL");
                SetupTitleImage(m_buttons[12], "indicator_2.png");
                break;
            case DownloadManager.UPDATE_APP.NULL:
            default:
                SetupButton(m_buttons[12], "versionbt_m_1.png", "versionbt_m_2.png", "versionbt_m_3.png", "versionbt_m_1.png", "E_STR_TOOLCHIP_EXPLANATION_WHATS_NEW_NONE");
                SetupTitleImage(m_buttons[12], "indicator_1.png");
                break;
        }
        StringTxtData? S100V100V = Utility.GetStringTxt4Control(StringTextEnums.E_STR_TAB_MICROPHONE_1.ToString());
        FormattedString formattedString = new();
        Span span = new Span()
        {
            Text = S100V100V!.Text,
            BackgroundColor = Colors.Transparent,
            FontFamily = S100V100V.StringFont.Family,
            TextColor = S100V100V.StringColor,
            FontSize = 11d,
        };
        formattedString.Spans.Add(span);

        // Set the attributed string on the CtmButton
        m_buttons[12].AttributedTitle.FormattedText = formattedString;
        m_buttons[12].Abslayout.SetLayoutBounds(m_buttons[12].AttributedTitle, new Rect(0.75d, 0.5d, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));
        m_buttons[12].Abslayout.SetLayoutBounds(m_buttons[12].Cell, new Rect(14d, 0.5d, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));
        SetupButton(m_buttons[13], "x125_dispguide_stay.png", "x125_dispguide_rollover.png", "x125_dispguide_click.png", "x125_dispguide_nonactive.png", "E_STR_TOOLCHIP_DISPGUIDE");
        SetupButton(m_buttons[14], "x125_adjpal_stay.png", "x125_adjpal_rollover.png", "x125_adjpal_click.png", "x125_adjpal_nonactive.png", "E_STR_TOOLCHIP_ADJ_PALETTE");
    }
    /// <summary>
    /// Large REVIEWTOP builder with x150 images. It has a 45-point left pitch and its own increment
    /// for each right-group button.
    /// </summary>
    private void CreateButtonsOfReviewTopLarge(ECommands[] buttonsL, ECommands[] buttonsC, ECommands[] buttonsR)
    {
        
        // Starts at (5,5). Index 1 goes to (71,5) and index 7 to (341,5).
        Point p = new Point(8 - marginL_X, 7 - marginL_Y);

        for (int i = 0; buttonsL[i] != ECommands.ID_NONE; i++)
        {
            CtmButton button = new CtmButton();
            button.Activated += HandleButtonActivated;
            button.Tag = (int)buttonsL[i];
            Abslayout.SetLayoutBounds(button, new Rect(p.X, p.Y, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));
            Abslayout.Children.Add(button);
            m_buttons.Add(button);
            p.X += ((i == 0) ? 66 : 45);
        }

        SetupButton(m_buttons[0], "x150_image_sv_stay.png", "x150_image_sv_rollover.png", "x150_image_sv_click.png", "x150_image_sv_nonactive.png", "E_STR_TOOLCHIP_SAVEIMAGEAS");
        SetupButton(m_buttons[1], "x150_info_rv_stay.png", "x150_info_rv_rollover.png", "x150_info_rv_click.png", "x150_info_rv_nonactive.png", "E_STR_TOOLCHIP_IMAGEINFO");
        SetupButton(m_buttons[2], "x150_prt_rv_stay.png", "x150_prt_rv_rollover.png", "x150_prt_rv_click.png", "x150_prt_rv_nonactive.png", "E_STR_TOOLCHIP_PRINT");
        SetupButton(m_buttons[3], "x150_rotatel_rv_stay.png", "x150_rotatel_rv_rollover.png", "x150_rotatel_rv_click.png", "x150_rotatel_rv_nonactive.png", "E_STR_TOOLCHIP_ROTATE_LEFT");
        SetupButton(m_buttons[4], "x150_rotater_rv_stay.png", "x150_rotater_rv_rollover.png", "x150_rotater_rv_click.png", "x150_rotater_rv_nonactive.png", "E_STR_TOOLCHIP_ROTATE_RIGHT");
        SetupButton(m_buttons[5], "x150_mark_rv_stay.png", "x150_mark_rv_rollover.png", "x150_mark_rv_click.png", "x150_mark_rv_nonactive.png", "E_STR_TOOLCHIP_MARK");
        SetupButton(m_buttons[6], "x150_lock_rv_stay.png", "x150_lock_rv_rollover.png", "x150_lock_rv_click.png", "x150_lock_rv_nonactive.png", "E_STR_TOOLCHIP_LOCK");
        SetupButton(m_buttons[7], "x150_delete_rv_stay.png", "x150_delete_rv_rollover.png", "delete_rv_click.png", "x150_delete_rv_nonactive.png", "E_STR_TOOLCHIP_DELETE");
        // Centre points after margins: (812,5), (859,6), (898,6), and the loupe at (898,45).
        Point[] pc = 
        { new(814 - marginM_X, 8 - marginM_Y),
          new(861 - marginS_X, 8 - marginS_Y),
          new(900 - marginS_X, 8 - marginS_Y),
          new(900 - marginS_X, 47 - marginS_Y)};
        for (int i = 0; buttonsC[i] != ECommands.ID_NONE; i++)
        {
            CtmButton button = new CtmButton();
            button.Activated += HandleButtonActivated;
            button.Tag = (int)buttonsC[i];
            Abslayout.SetLayoutBounds(button, new Rect(pc[i].X, pc[i].Y, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));
            Abslayout.Children.Add(button);
            m_buttons.Add(button);
        }
        SetupButton(m_buttons[8], "x150_fullres_stay.png", "x150_fullres_rollover.png", "x150_fullres_click.png", "x150_fullres_nonactive.png", "E_STR_TOOLCHIP_EXPLANATION_FULLRES");
        SetupButton(m_buttons[9], "x150_fitin_stay.png", "x150_fitin_rollover.png", "x150_fitin_click.png", "x150_fitin_nonactive.png", "E_STR_TOOLCHIP_FITIN");
        SetupButton(m_buttons[10], "x150_1_1_stay.png", "x150_1_1_rollover.png", "x150_1_1_click.png", "x150_1_1_nonactive.png", "E_STR_THUMB_DISP_ORIGINAL_SIZE");
        SetupButton(m_buttons[11], "x150_loupe_stay.png", "x150_loupe_rollover.png", "x150_loupe_click.png", "x150_loupe_nonactive.png", "E_STR_TOOLCHIP_LOUPE");
        (UIApplication.SharedApplication.Delegate as AppDelegate)!.SetupButtonImageOn(m_buttons[11], "x150_loupe_on.png", "x150_loupe_rollover.png", "x150_loupe_stay.png");

        // The group starts at width - 94, which is 906 for width 1000, and the update button then
        // lands at (892, 52).
        p.X = (float)Width - 92 - marginM_X;
        // Buttons at right area
        for (int i = 0; buttonsR[i] != ECommands.ID_NONE; i++)
        {
            CtmButton button = new CtmButton();
            button.Activated += HandleButtonActivated;
            button.Tag = (int)buttonsR[i];
            if (i == 0)
            {
                var p2 = new Point(p.X - 14, p.Y + 47);
                Abslayout.SetLayoutBounds(button, new Rect(p2.X, p2.Y, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));
            }
            else
            {
                Abslayout.SetLayoutBounds(button, new Rect(p.X, p.Y, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));
            }
            Abslayout.Children.Add(button);
            m_buttons.Add(button);
            // After the update button, guide keeps the start position at 906 and the palette sits
            // 44 further right, at 950.
            if (i != 0)
            {
                if (i == 1)
                {
                    p.X += 44;
                }
                if (i == 2)
                {
                    p.X += 48;
                }
            }
        }
        switch (m_update)
        {
            case DownloadManager.UPDATE_APP.LENS:
                SetupButton(m_buttons[12], "versionbt_l_1.png", "versionbt_l_2.png", "versionbt_l_3.png", "versionbt_l_1.png", "E_STR_TOOLCHIP_EXPLANATION_WHATS_NEW_LENS");
                SetupTitleImage(m_buttons[12], "indicator_3.png");
                break;
            case DownloadManager.UPDATE_APP.UPDATE:
                SetupButton(m_buttons[12], "versionbt_l_1.png", "versionbt_l_2.png", "versionbt_l_3.png", "versionbt_l_1.png", "E_STR_TOOLCHIP_EXPLANATION_WHATS_NEW_UPDATA");
                SetupTitleImage(m_buttons[12], "indicator_3.png");
                break;
            case DownloadManager.UPDATE_APP.ON_MEMORY:
            case DownloadManager.UPDATE_APP.INVALID:
                SetupButton(m_buttons[12], "versionbt_l_1.png", "versionbt_l_2.png", "versionbt_l_3.png", "versionbt_l_1.png", "E_STR_TOOLCHIP_EXPLANATION_WHATS_NEW_DETAIL");
                SetupTitleImage(m_buttons[12], "indicator_2.png");
                break;
            case DownloadManager.UPDATE_APP.NULL:
            default:
                SetupButton(m_buttons[12], "versionbt_l_1.png", "versionbt_l_2.png", "versionbt_l_3.png", "versionbt_l_1.png", "E_STR_TOOLCHIP_EXPLANATION_WHATS_NEW_NONE");
                SetupTitleImage(m_buttons[12], "indicator_1.png");
                break;
        }
        StringTxtData? S100V100V = Utility.GetStringTxt4Control(StringTextEnums.E_STR_TAB_MICROPHONE_1.ToString());
        FormattedString formattedString = new();
        Span span = new Span()
        {
            Text = S100V100V!.Text,
            BackgroundColor = Colors.Transparent,
            FontFamily = S100V100V.StringFont.Family,
            TextColor = S100V100V.StringColor,
            FontSize = 13d,
        };
        formattedString.Spans.Add(span);

        // Set the attributed string on the CtmButton
        m_buttons[12].AttributedTitle.FormattedText = formattedString;
        m_buttons[12].Abslayout.SetLayoutBounds(m_buttons[12].AttributedTitle, new Rect(0.75d, 0.5d, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));
        m_buttons[12].Abslayout.SetLayoutBounds(m_buttons[12].Cell, new Rect(14d, 0.5d, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));
        SetupButton(m_buttons[13], "x150_dispguide_stay.png", "x150_dispguide_rollover.png", "x150_dispguide_click.png", "x150_dispguide_nonactive.png", "E_STR_TOOLCHIP_DISPGUIDE");
        SetupButton(m_buttons[14], "x150_adjpal_stay.png", "x150_adjpal_rollover.png", "x150_adjpal_click.png", "x150_adjpal_nonactive.png", "E_STR_TOOLCHIP_ADJ_PALETTE");
    }
    /// <summary>
    /// Normal XETOP builder. It places eight left buttons at the main-top pitch, then a single
    /// review button offset from Width.
    /// </summary>
    private void CreateItemsOfXETopNormal(ECommands[] buttonsL, ECommands[] buttonsR)
    {
        Point p = new Point(8, 6);
        for (int i = 0; buttonsL[i] != ECommands.ID_NONE; i++)
        {
            CtmButton button = new CtmButton();
            button.Activated += HandleButtonActivated;
            button.Tag = (int)buttonsL[i];
            Abslayout.SetLayoutBounds(button, new Rect(p.X, p.Y, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));
            Abslayout.Children.Add(button);
            m_buttons.Add(button);
            // Index 1 lands at (56,9), and every 38 points after that, so index 7 is at (284,9).
            p.X += ((i == 0) ? 48 : 38);
            p.Y += (i == 0) ? 3 : 0;
        }
        SetupButton(m_buttons[0], "image_sv_stay.png", "image_sv_rollover.png", "image_sv_click.png", "image_sv_nonactive.png", "E_STR_TOOLCHIP_SAVEIMAGEAS");
        SetupButton(m_buttons[1], "info_stay.png", "info_rollover.png", "info_click.png", "info_nonactive.png", "E_STR_TOOLCHIP_IMAGEINFO");
        SetupButton(m_buttons[2], "rotate_l_stay.png", "rotate_l_rollover.png", "rotate_l_click.png", "rotate_l_non_active.png", "E_STR_TOOLCHIP_ROTATE_LEFT");
        SetupButton(m_buttons[3], "rotate_r_stay.png", "rotate_r_rollover.png", "rotate_r_click.png", "rotate_r_non_active.png", "E_STR_TOOLCHIP_ROTATE_RIGHT");
        SetupButton(m_buttons[4], "prt_stay.png", "prt_rollover.png", "prt_click.png", "prt_nonactive.png", "E_STR_TOOLCHIP_PRINT");
        SetupButton(m_buttons[5], "flg_x3i_stay.png", "flg_x3i_rollover.png", "flg_x3i_click.png", "flg_x3i_non_active.png", "E_STR_TOOLCHIP_X3I_SAVE_FLAG");
        SetupButton(m_buttons[6], "all_x3i_stay.png", "all_x3i_rollover.png", "all_x3i_click.png", "all_x3i_non_active.png", "E_STR_TOOLCHIP_X3I_FULL_FLAG");
        SetupButton(m_buttons[7], "cho_x3f_stay.png", "cho_x3f_rollover.png", "cho_x3f_click.png", "cho_x3f_non_active.png", "E_STR_TOOLCHIP_X3I_COPY_X3F_FILE");

        // The review button goes to width - 44, for example 956, the same offset OnSizeChanged
        // uses.
        p.X = (float)Width - 44;
        // Buttons at right area
        for (int i = 0; buttonsR[i] != ECommands.ID_NONE; i++)
        {
            CtmButton button = new CtmButton();
            button.Activated += HandleButtonActivated;
            button.Tag = (int)buttonsR[i];
            Abslayout.SetLayoutBounds(button, new Rect(p.X, p.Y, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));
            Abslayout.Children.Add(button);
            m_buttons.Add(button);
            p.X += 38;
        }
        SetupButton(m_buttons[8], "review_stay.png", "review_rollover.png", "review_click.png", "review_non_active.png", "E_STR_TOOLCHIP_REVIEW");
    }
    /// <summary>
    /// Mid XETOP builder with x125 images: index 1 at (64,6), index 7 at (334,6), and review at
    /// width - 51.
    /// </summary>
    private void CreateItemsOfXETopMid(ECommands[] buttonsL, ECommands[] buttonsR)
    {
        Point p = new Point(5, 4);
        for (int i = 0; buttonsL[i] != ECommands.ID_NONE; i++)
        {
            CtmButton button = new CtmButton();
            button.Activated += HandleButtonActivated;
            button.Tag = (int)buttonsL[i];
            Abslayout.SetLayoutBounds(button, new Rect(p.X, p.Y, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));
            Abslayout.Children.Add(button);
            m_buttons.Add(button);
            p.X += ((i == 0) ? 59 : 45);
            p.Y += (i == 0) ? 2 : 0;
        }
        SetupButton(m_buttons[0], "x125_image_sv_stay.png", "x125_image_sv_rollover.png", "x125_image_sv_click.png", "x125_image_sv_nonactive.png", "E_STR_TOOLCHIP_SAVEIMAGEAS");
        SetupButton(m_buttons[1], "x125_info_stay.png", "x125_info_rollover.png", "x125_info_click.png", "x125_info_nonactive.png", "E_STR_TOOLCHIP_IMAGEINFO");
        SetupButton(m_buttons[2], "x125_rotate_l_stay.png", "x125_rotate_l_rollover.png", "x125_rotate_l_click.png", "x125_rotate_l_non_active.png", "E_STR_TOOLCHIP_ROTATE_LEFT");
        SetupButton(m_buttons[3], "x125_rotate_r_stay.png", "x125_rotate_r_rollover.png", "x125_rotate_r_click.png", "x125_rotate_r_non_active.png", "E_STR_TOOLCHIP_ROTATE_RIGHT");
        SetupButton(m_buttons[4], "x125_prt_stay.png", "x125_prt_rollover.png", "x125_prt_click.png", "x125_prt_nonactive.png", "E_STR_TOOLCHIP_PRINT");
        SetupButton(m_buttons[5], "x125_flg_x3i_stay.png", "x125_flg_x3i_rollover.png", "x125_flg_x3i_click.png", "x125_flg_x3i_non_active.png", "E_STR_TOOLCHIP_X3I_SAVE_FLAG");
        SetupButton(m_buttons[6], "x125_all_x3i_stay.png", "x125_all_x3i_rollover.png", "x125_all_x3i_click.png", "x125_all_x3i_non_active.png", "E_STR_TOOLCHIP_X3I_FULL_FLAG");
        SetupButton(m_buttons[7], "x125_cho_x3f_stay.png", "x125_cho_x3f_rollover.png", "x125_cho_x3f_click.png", "x125_cho_x3f_non_active.png", "E_STR_TOOLCHIP_X3I_COPY_X3F_FILE");

        p.X = (float)Width - 51f;
        // Buttons at right area
        for (int i = 0; buttonsR[i] != ECommands.ID_NONE; i++)
        {
            CtmButton button = new CtmButton();
            button.Activated += HandleButtonActivated;
            button.Tag = (int)buttonsR[i];
            Abslayout.SetLayoutBounds(button, new Rect(p.X, p.Y, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));
            Abslayout.Children.Add(button);
            m_buttons.Add(button);
            p.X += 45;
        }
        SetupButton(m_buttons[8], "x125_review_stay.png", "x125_review_rollover.png", "x125_review_click.png", "x125_review_non_active.png", "E_STR_TOOLCHIP_REVIEW");
    }
    /// <summary>
    /// Large XETOP builder with x150 images: index 1 at (76,4), index 7 at (388,4), and review at
    /// width - 59 once the extra 5 below is applied.
    /// </summary>
    private void CreateItemsOfXETopLarge(ECommands[] buttonsL, ECommands[] buttonsR)
    {
        Point p = new Point(5, 3);
        for (int i = 0; buttonsL[i] != ECommands.ID_NONE; i++)
        {
            CtmButton button = new CtmButton();
            button.Activated += HandleButtonActivated;
            button.Tag = (int)buttonsL[i];
            Abslayout.SetLayoutBounds(button, new Rect(p.X, p.Y, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));
            Abslayout.Children.Add(button);
            m_buttons.Add(button);
            p.X += ((i == 0) ? 71 : 52);
            p.Y += (i == 0) ? 1 : 0;
        }
        SetupButton(m_buttons[0], "x150_image_sv_stay.png", "x150_image_sv_rollover.png", "x150_image_sv_click.png", "x150_image_sv_nonactive.png", "E_STR_TOOLCHIP_SAVEIMAGEAS");
        SetupButton(m_buttons[1], "x150_info_stay.png", "x150_info_rollover.png", "x150_info_click.png", "x150_info_nonactive.png", "E_STR_TOOLCHIP_IMAGEINFO");
        SetupButton(m_buttons[2], "x150_rotate_l_stay.png", "x150_rotate_l_rollover.png", "x150_rotate_l_click.png", "x150_rotate_l_non_active.png", "E_STR_TOOLCHIP_ROTATE_LEFT");
        SetupButton(m_buttons[3], "x150_rotate_r_stay.png", "x150_rotate_r_rollover.png", "x150_rotate_r_click.png", "x150_rotate_r_non_active.png", "E_STR_TOOLCHIP_ROTATE_RIGHT");
        SetupButton(m_buttons[4], "x150_prt_stay.png", "x150_prt_rollover.png", "x150_prt_click.png", "x150_prt_nonactive.png", "E_STR_TOOLCHIP_PRINT");
        SetupButton(m_buttons[5], "x150_flg_x3i_stay.png", "x150_flg_x3i_rollover.png", "x150_flg_x3i_click.png", "x150_flg_x3i_non_active.png", "E_STR_TOOLCHIP_X3I_SAVE_FLAG");
        SetupButton(m_buttons[6], "x150_all_x3i_stay.png", "x150_all_x3i_rollover.png", "x150_all_x3i_click.png", "x150_all_x3i_non_active.png", "E_STR_TOOLCHIP_X3I_FULL_FLAG");
        SetupButton(m_buttons[7], "x150_cho_x3f_stay.png", "x150_cho_x3f_rollover.png", "x150_cho_x3f_click.png", "x150_cho_x3f_non_active.png", "E_STR_TOOLCHIP_X3I_COPY_X3F_FILE");

        p.X = (float)Width - 54;
        p.X -= 5;
        // Buttons at right area
        for (int i = 0; buttonsR[i] != ECommands.ID_NONE; i++)
        {
            CtmButton button = new CtmButton();
            button.Activated += HandleButtonActivated;
            button.Tag = (int)buttonsR[i];
            Abslayout.SetLayoutBounds(button, new Rect(p.X, p.Y, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));
            Abslayout.Children.Add(button);
            m_buttons.Add(button);
            p.X += 52;
        }
        SetupButton(m_buttons[8], "x150_review_stay.png", "x150_review_rollover.png", "x150_review_click.png", "x150_review_non_active.png", "E_STR_TOOLCHIP_REVIEW");
    }
    /// <summary>
    /// Normal XEBOTTOM builder. It places six buttons at fixed points, adds on-state images to the
    /// list and brightness buttons, then creates the zoom slider and a ZOOM_X drop-down.
    /// </summary>
    private void CreateItemsOfXEBottomNormal(ECommands[] buttons)
    {
        // The zoom and list buttons reuse the main-bottom points. Brightness, fit-in and original
        // size sit on the right, from x 586 to 687.
        Point[] ps = {
        new(29, 10),		// Small thumbnail
        new(172, 10),		// Large thumbnail
        new(210, 10),		// List thumbnail
        new(586, 10),		// Brightness adjust
        new(658, 13),		// Fit in monitor frame
        new(687, 13) }; // Original Size
        for (int i = 0; buttons[i] != ECommands.ID_NONE; i++)
        {
            CtmButton button = new CtmButton();
            // XE buttons use their own handler, so the zoom step is 8 and the compare commands are
            // ignored.
            button.Activated += HandleButtonActivatedBottomXE;
            button.Tag = (int)buttons[i];
            Abslayout.SetLayoutBounds(button, new Rect(ps[i].X, ps[i].Y, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));
            Abslayout.Children.Add(button);
            m_buttons.Add(button);
        }

        SetupButton(m_buttons[0], "thumb_small_stay.png", "thumb_small_rollover.png", "thumb_small_click.png", "thumb_small_non_active.png", "E_STR_TOOLCHIP_THUMB_SMALL");
        SetupButton(m_buttons[1], "thumb_large_stay.png", "thumb_large_rollover.png", "thumb_large_click.png", "thumb_large_non_active.png", "E_STR_TOOLCHIP_THUMB_LARGE");
        SetupButton(m_buttons[2], "thumb_list_stay.png", "thumb_list_rollover.png", "thumb_list_on_stay.png", "thumb_list_non_active.png", "E_STR_TOOLCHIP_THUMB_LIST");
        SetupButton(m_buttons[3], "brtns_stay.png", "brtns_rollover.png", "brtns_on_stay.png", "brtns_non_active.png", "E_STR_TOOLCHIP_X3I_EXPOSURE_ADJ");
        SetupButton(m_buttons[4], "fitin_stay.png", "fitin_rollover.png", "fitin_click.png", "fitin_nonactive.png", "E_STR_TOOLCHIP_FITIN");
        SetupButton(m_buttons[5], "a_1_1_stay.png", "a_1_1_rollover.png", "a_1_1_click.png", "a_1_1_nonactive.png", "E_STR_THUMB_DISP_ORIGINAL_SIZE");

		AppDelegate appDelegate = (UIApplication.SharedApplication.Delegate as AppDelegate)!;
        appDelegate.SetupButtonImageOn(m_buttons![2], "thumb_list_on_stay.png", "thumb_list_on_rollover.png", "thumb_list_stay.png");
        // Brightness reuses brtns_rollover.png as its on-state rollover image.
        appDelegate.SetupButtonImageOn(m_buttons[3], "brtns_on_stay.png", "brtns_rollover.png", "brtns_stay.png");

        // Slider
        
        m_slider = new CtmSlider2();
        m_slider.HandleSliderValueChange += HandleSliderChanged;
        Abslayout.SetLayoutBounds(m_slider, new Rect(63, 21, 100 + CtmSlider.kFrameMargin * 2, 14));
        Abslayout.Add(m_slider);

        // Replaces the default instance from the field initializer. CreateItems then resets the
        // new one and adds it to the layout.
        m_ImageZoomXController = new DropDownlistCtrl(DropDownlistCtrl.TYPES.ZOOM_X);
        Abslayout.SetLayoutBounds(m_ImageZoomXController, new Rect(707, 3, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));
    }
    /// <summary>
    /// Mid XEBOTTOM builder with x125 images: slider at (69,23) and ZOOM_X drop-down at (787,18).
    /// </summary>
    private void CreateItemsOfXEBottomMid(ECommands[] buttons)
    {
        Point[] ps = {
        new(25, 7),		// Small thumbnail
        new(177, 7),		// Large thumbnail
        new(222, 7),		// List thumbnail
        new(645, 10),		// Brightness adjust
        new(715, 12),		// Fit in monitor frame
        new(751, 12)		// Original Size
        };
        for (int i = 0; buttons[i] != ECommands.ID_NONE; i++)
        {
            CtmButton button = new CtmButton();
            button.Activated += HandleButtonActivatedBottomXE;
            button.Tag = (int)buttons[i];
            Abslayout.SetLayoutBounds(button, new Rect(ps[i].X, ps[i].Y, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));
            Abslayout.Children.Add(button);
            m_buttons.Add(button);
        }
        SetupButton(m_buttons[0], "x125_thumb_small_stay.png", "x125_thumb_small_rollover.png", "x125_thumb_small_click.png", "x125_thumb_small_non_active.png", "E_STR_TOOLCHIP_THUMB_SMALL");
        SetupButton(m_buttons[1], "x125_thumb_large_stay.png", "x125_thumb_large_rollover.png", "x125_thumb_large_click.png", "x125_thumb_large_non_active.png", "E_STR_TOOLCHIP_THUMB_LARGE");
        SetupButton(m_buttons[2], "x125_thumb_list_stay.png", "x125_thumb_list_rollover.png", "x125_thumb_list_on_stay.png", "x125_thumb_list_non_active.png", "E_STR_TOOLCHIP_THUMB_LIST");
        SetupButton(m_buttons[3], "x125_brtns_stay.png", "x125_brtns_rollover.png", "x125_brtns_on_stay.png", "x125_brtns_non_active.png", "E_STR_TOOLCHIP_X3I_EXPOSURE_ADJ");
        SetupButton(m_buttons[4], "x125_fitin_stay.png", "x125_fitin_rollover.png", "x125_fitin_click.png", "x125_fitin_nonactive.png", "E_STR_TOOLCHIP_FITIN");
        SetupButton(m_buttons[5], "x125_1_1_stay.png", "x125_1_1_rollover.png", "x125_1_1_click.png", "x125_1_1_nonactive.png", "E_STR_THUMB_DISP_ORIGINAL_SIZE");
    
		AppDelegate appDelegate = (UIApplication.SharedApplication.Delegate as AppDelegate)!;
        appDelegate.SetupButtonImageOn(m_buttons![2], "x125_thumb_list_on_stay.png", "x125_thumb_list_on_rollover.png", "x125_thumb_list_stay.png");
        appDelegate.SetupButtonImageOn(m_buttons[3], "x125_brtns_on_stay.png", "x125_brtns_rollover.png", "x125_brtns_stay.png");

        // Slider
        
        m_slider = new CtmSlider2();
        m_slider.HandleSliderValueChange += HandleSliderChanged;
        Abslayout.SetLayoutBounds(m_slider, new Rect(69, 23, 100 + CtmSlider.kFrameMargin * 2, 14));
        Abslayout.Add(m_slider);

        m_ImageZoomXController = new DropDownlistCtrl(DropDownlistCtrl.TYPES.ZOOM_X, ECharIconSize.E_CHARICON_SIZE_MID);
        Abslayout.SetLayoutBounds(m_ImageZoomXController, new Rect(787, 18, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));
    }
    /// <summary>
    /// Large XEBOTTOM builder with x150 images: slider at (75,26) and ZOOM_X drop-down at (885,24).
    /// </summary>
    private void CreateItemsOfXEBottomLarge(ECommands[] buttons)
    {
        Point[] ps = {
        new(22, 7),		// Small thumbnail
        new(184, 7),		// Large thumbnail
        new(236, 7),		// List thumbnail
        new(721, 10),		// Brightness adjust
        new(802, 15),		// Fit in monitor frame
        new(842, 15) }; // Original Size
        for (int i = 0; buttons[i] != ECommands.ID_NONE; i++)
        {
            CtmButton button = new CtmButton();
            button.Activated += HandleButtonActivatedBottomXE;
            button.Tag = (int)buttons[i];
            Abslayout.SetLayoutBounds(button, new Rect(ps[i].X, ps[i].Y, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));
            Abslayout.Children.Add(button);
            m_buttons.Add(button);
        }

        SetupButton(m_buttons[0], "x150_thumb_small_stay.png", "x150_thumb_small_rollover.png", "x150_thumb_small_click.png", "x150_thumb_small_non_active.png", "E_STR_TOOLCHIP_THUMB_SMALL");
        SetupButton(m_buttons[1], "x150_thumb_large_stay.png", "x150_thumb_large_rollover.png", "x150_thumb_large_click.png", "x150_thumb_large_non_active.png", "E_STR_TOOLCHIP_THUMB_LARGE");
        SetupButton(m_buttons[2], "x150_thumb_list_stay.png", "x150_thumb_list_rollover.png", "x150_thumb_list_on_stay.png", "x150_thumb_list_non_active.png", "E_STR_TOOLCHIP_THUMB_LIST");
        SetupButton(m_buttons[3], "x150_brtns_stay.png", "x150_brtns_rollover.png", "x150_brtns_on_stay.png", "x150_brtns_non_active.png", "E_STR_TOOLCHIP_X3I_EXPOSURE_ADJ");
        SetupButton(m_buttons[4], "x150_fitin_stay.png", "x150_fitin_rollover.png", "x150_fitin_click.png", "x125_fitin_nonactive.png", "E_STR_TOOLCHIP_FITIN");
        SetupButton(m_buttons[5], "x150_1_1_stay.png", "x150_1_1_rollover.png", "x150_1_1_click.png", "x150_1_1_nonactive.png", "E_STR_THUMB_DISP_ORIGINAL_SIZE");

		AppDelegate appDelegate = (UIApplication.SharedApplication.Delegate as AppDelegate)!;
        appDelegate.SetupButtonImageOn(m_buttons![2], "x150_thumb_list_on_stay.png", "x150_thumb_list_on_rollover.png", "x150_thumb_list_stay.png");
        appDelegate.SetupButtonImageOn(m_buttons[3], "x150_brtns_on_stay.png", "x150_brtns_rollover.png", "x150_brtns_stay.png");
        // Slider
        
        m_slider = new CtmSlider2();
        m_slider.HandleSliderValueChange += HandleSliderChanged;
        Abslayout.SetLayoutBounds(m_slider, new Rect(75, 26, 100 + CtmSlider.kFrameMargin * 2, 14));
        Abslayout.Add(m_slider);

        m_ImageZoomXController = new DropDownlistCtrl(DropDownlistCtrl.TYPES.ZOOM_X, ECharIconSize.E_CHARICON_SIZE_LARGE);
        Abslayout.SetLayoutBounds(m_ImageZoomXController, new Rect(885, 24, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));
    }

    /// <summary>
    /// Creates the rv tool control for REVIEWTOP, sized per icon size and placed between the left
    /// buttons and the centre group.
    /// </summary>
    private void CreateRvToolOfReviewTop(ECharIconSize displaySize)
    {
		Rect bounds = Rect.Zero;
        float MarginL = 3;
        float MarginB = 4;
        // Only the Y of the first left button is used, so the tool's top lines up with the Save
        // button. The buttons must already exist when this runs.
        Rect vDefaultBounds = Abslayout.GetLayoutBounds(m_buttons[0]);
        switch (displaySize)
        {
            case ECharIconSize.E_CHARICON_SIZE_NORMAL:
                // Normal example: x 361, width 219, height 51. Each base number is adjusted by the
                // margins, which extend the box 3 points to the left and 4 points down.
                bounds = new(364 - MarginL, vDefaultBounds.Y, 216 + MarginL, 47 + MarginB);
                break;
            case ECharIconSize.E_CHARICON_SIZE_MID:
                bounds = new(438 - MarginL, vDefaultBounds.Y, 256 + MarginL, 57 + MarginB);
                break;
            case ECharIconSize.E_CHARICON_SIZE_LARGE:
                bounds = new(497 - MarginL, vDefaultBounds.Y, 303 + MarginL, 68 + MarginB);
                break;
            // Leaves Rect.Zero, which gives a zero-sized control at the origin.
            default:
                break;
        }

        m_rvToolController = new CtmRvToolCtrl();
        m_rvToolController.WidthRequest = bounds.Width;
        m_rvToolController.HeightRequest = bounds.Height;
        Abslayout.SetLayoutBounds(m_rvToolController, bounds);
        Abslayout.Add(m_rvToolController);
    }
    /// <summary>
    /// Builds the three review steppers plus the zoom-rate and loupe drop-downs, choosing
    /// rectangles and, for Mid and Large, the font by icon size.
    /// </summary>
    private void CreateStepsOfReviewTop(ECharIconSize displaySize)
    {
        // Create text display / input control class object

        ECommands[] CtmMainTopTCommands = {
            ECommands.TEXTSTEPID_FILE_IDX,
            ECommands.TEXTSTEPID_FITIN,
            ECommands.TEXTSTEPID_LOUPE,
            ECommands.ID_NONE
        };
        
        // One rectangle per command before the terminator, in the order file index, fit-in, loupe.
        Rect[] rects = {Rect.Zero, Rect.Zero, Rect.Zero};
		// All three steppers look up the same caption resource for their default font and colour.
		string[] Captions = { "E_STR_OF", "E_STR_OF", "E_STR_OF" };

        switch (displaySize)
        {
            case ECharIconSize.E_CHARICON_SIZE_NORMAL:
            default:
                // Normal and any unlisted size share these rectangles and leave targetFont
                // unchanged.
                rects[0] = new(57, FILE_IDX_POS_NORMAL, 131, 18);
                rects[1] = new(670, 8, 58, 18);    // FirstButton.Left - ZoomSize.Width - 3f, 5
                rects[2] = new(670, 34, 58, 18);
                break;
            case ECharIconSize.E_CHARICON_SIZE_MID:
                rects[0] = new(66, FILE_IDX_POS_MID, 153, 21);
                rects[1] = new(807, 12, 64, 21);
                rects[2] = new(807, 44, 64, 21);
                // Mid and Large replace the preferences font with the class font at 11 or 13
                // points. TextColor is set only on the preferences path, so these steppers keep
                // their own default colour.
                targetFont = Font.OfSize(kToolStripFontName, kToolStripFontMidSize);
                break;
            case ECharIconSize.E_CHARICON_SIZE_LARGE:
                rects[0] = new(76, FILE_IDX_POS_LARGE, 184, 25);
                rects[1] = new(935, 15, 80, 25);
                rects[2] = new(935, 53, 80, 25);
                targetFont = Font.OfSize(kToolStripFontName, kToolStripFontLargeSize);
                break;
        };

        // The zoom-rate and loupe drop-downs take the top-left corners of rects[1] and rects[2],
        // the same rectangles the fit-in and loupe steppers receive below.
        m_ImageZoomRController = new DropDownlistCtrl(DropDownlistCtrl.TYPES.ZOOM_R, displaySize);
        Abslayout.SetLayoutBounds(m_ImageZoomRController, new Rect(rects[1].X, rects[1].Y, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));
        Abslayout.Add(m_ImageZoomRController);
        m_ImageZoomRController.IntValue = 0;
        

        m_ImageLoupeController = new DropDownlistCtrl(DropDownlistCtrl.TYPES.LOUPE, displaySize);
        Abslayout.SetLayoutBounds(m_ImageLoupeController, new Rect(rects[2].X, rects[2].Y, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));
        Abslayout.Add(m_ImageLoupeController);
        m_ImageLoupeController.IntValue = 0;

        // Stops at the ID_NONE terminator, so the three rectangles and captions line up with the
        // three commands by index.
        for (int i = 0; CtmMainTopTCommands[i] != ECommands.ID_NONE; ++i)
        {
            CtmTextStepper StepC0 = new CtmTextStepper(displaySize);
            {
                StepC0.Frame = rects[i];
                Abslayout.SetLayoutBounds(StepC0, rects[i]);

                StepC0.SetupTag((int)CtmMainTopTCommands[i]);
                StepC0.StepperValueChanged += HandleStepValueChanged;

                // targetFont is still Default only for a Normal build on an instance that has not
                // built a Mid or Large review strip before.
                if (targetFont.IsDefault)
                {
                    StringTxtData? S018V018_50T_kan = PreferenceManager.getStringTxtData(StringTextUtility.GetStringText(Captions[i]));
                    if (S018V018_50T_kan != null)
                    {
                        StepC0.TextFont = S018V018_50T_kan.StringFont;
                        StepC0.TextColor = S018V018_50T_kan.StringColor;
                    }
                }
                else
                {
                    StepC0.TextFont = targetFont;
                }

                // Only the file-index stepper is added to Abslayout. The fit-in and loupe steppers
                // go only into m_steps, where TextStepController and UpdateEnabled reach them.
                if (CtmMainTopTCommands[i] == ECommands.TEXTSTEPID_FILE_IDX)
                {   // ファイル位置
                    // Range 1 to 1 at value 1 until a caller sets a wider MaxValue.
                    StepC0.MinValue = 1;
                    StepC0.IntValue = 1;
                    StepC0.MaxValue = 1;
                    Abslayout.Children.Add(StepC0);
                }
                else if (CtmMainTopTCommands[i] == ECommands.TEXTSTEPID_FITIN)
                {   // フィットイン
                    // Range -16 to 16, starting at 1, shown as a rate with a percent suffix.
                    // m_bIsMwRate false sets it apart from the fit-in steppers of the bottom
                    // strips, which set it true.
                    StepC0.m_bIsMwRate = false;
                    StepC0.DisplayType = CtmTextStepper.TYPES.RATE;
                    StepC0.MinValue = -16;
                    StepC0.MaxValue = 16;
                    StepC0.IntValue = 1;
                    StepC0.Suffix = "%";
                }
                else
                {   // ルーペ表示倍率
                    // 100 to 800 percent with TickMarksCount 100, starting at 100.
                    StepC0.DisplayType = CtmTextStepper.TYPES.PLANE;
                    StepC0.MinValue = 100;
                    StepC0.MaxValue = 800;
                    StepC0.IntValue = 100;
                    StepC0.TickMarksCount = 100;
                    StepC0.Suffix = "%";
                }
                // The position in m_steps follows the command order: 0 file index, 1 fit-in, 2
                // loupe.
                m_steps.Add(StepC0);
            }
        }
    }
    /// <summary>
    /// Creates the monitor-frame fit-in stepper for MAINBOTTOM, choosing its frame by icon size and
    /// its font the same way the review steppers do, and routing value changes to ItemClicked.
    /// </summary>
    private void CreateStepsOfMainBottom(ECharIconSize displaySize)
    {
        // Create text display / input control class object

        // Fit in Monitor Frame
        ECommands C1Type = ECommands.TEXTSTEPID_FITIN_MW;

        Rect Rect;
		string Caption = "E_STR_OF";

        // Normal and any unlisted size share the frame at (707,19), 82 by 18. Mid moves it to
        // (766,19) at 100 by 21, and Large to (854,25) at 125 by 25.
        switch (displaySize)
        {
            case ECharIconSize.E_CHARICON_SIZE_MID:
                Rect = new(766, 19, 100, 21);
                break;
            case ECharIconSize.E_CHARICON_SIZE_LARGE:
                Rect = new(854, 25, 125, 25);
                break;
            case ECharIconSize.E_CHARICON_SIZE_NORMAL:
            default:
                Rect = new(707, 19, 82, 18);
                break;
        }

        CtmTextStepper StepC1 = new CtmTextStepper(displaySize);
        {
            StepC1.Frame = Rect;

            StepC1.SetupTag((int)C1Type);
            StepC1.StepperValueChanged += HandleStepValueChanged;
            // This path never sets targetFont, so it is Default unless this instance built a Mid
            // or Large review strip earlier.
            if (targetFont.IsDefault)
            {
                StringTxtData? data = PreferenceManager.getStringTxtData(StringTextUtility.GetStringText(Caption));
                if (data != null)
                {
                    StepC1.TextFont = data.StringFont;
                    StepC1.TextColor = data.StringColor;
                }
            }
            else
            {
                StepC1.TextFont = targetFont;
            }

            StepC1.m_bIsMwRate = true;
            StepC1.DisplayType = CtmTextStepper.TYPES.RATE;
            StepC1.MinValue = 3;
            StepC1.MaxValue = 0;
            StepC1.IntValue = 1;
            StepC1.Suffix = "%";
        }
    }
    /// <summary>
    /// Creates the fit-in stepper for XEBOTTOM. Its TEXTSTEPID_FITIN_XW tag lets validators and
    /// ItemClicked subscribers tell it apart from the main bottom strip's TEXTSTEPID_FITIN_MW
    /// stepper.
    /// </summary>
    private void CreateStepsOfXEBottom(ECharIconSize displaySize)
    {
        // Create text display / input control class object
        ECommands C1Type = ECommands.TEXTSTEPID_FITIN_XW;
        Rect Rect;
		string Caption = "E_STR_OF";

        // Normal and any unlisted size use (720,19) at 82 by 18. Mid uses (750,19) at 100 by 21,
        // and Large uses (700,21) at 125 by 25.
        switch (displaySize)
        {
            case ECharIconSize.E_CHARICON_SIZE_MID:
                Rect = new(750, 19, 100, 21);
                break;
            case ECharIconSize.E_CHARICON_SIZE_LARGE:
                Rect = new(700, 21, 125, 25);
                break;
            case ECharIconSize.E_CHARICON_SIZE_NORMAL:
            default:
                Rect = new(720, 19, 82, 18);
                break;
        }

        CtmTextStepper StepC1 = new CtmTextStepper(displaySize);
        {
            StepC1.Frame = Rect;

            StepC1.SetupTag((int)C1Type);
            StepC1.StepperValueChanged += HandleStepValueChanged;
            if (targetFont.IsDefault)
            {
                StringTxtData? data = PreferenceManager.getStringTxtData(StringTextUtility.GetStringText(Caption));
                if (data != null)
                {
                    StepC1.TextFont = data.StringFont;
                    StepC1.TextColor = data.StringColor;
                }
            }
            else
            {
                StepC1.TextFont = targetFont;
            }

            StepC1.m_bIsMwRate = true;
            StepC1.DisplayType = CtmTextStepper.TYPES.RATE;
            StepC1.MinValue = 3;
            StepC1.MaxValue = -3;
            StepC1.IntValue = 1;
            StepC1.Suffix = "%";

            // It is the only stepper in the XEBOTTOM list, so
            // TextStepController(TEXTSTEPID_FITIN_XW) finds it at index 0, and UpdateEnabled and
            // the Enabled setter reach it through this list.
            m_steps.Add(StepC1);
        }
    }
}
