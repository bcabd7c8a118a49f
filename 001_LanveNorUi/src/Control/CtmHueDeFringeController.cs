/*
 * Controls a hue de-fringe slider whose value is exposed on a MinValue..MaxValue scale. The
 * highlighted band is shown by two half-height translucent gray shades that cover the slider from
 * each side and leave a centred gap whose width comes from kRange. AwakeFromNib builds the shades
 * and wires the slider and the view's plus/minus events, and HueRange later resizes both shades
 * through updateWidth4Range, which needs those shades to exist. Slider movements and plus/minus
 * steps all leave through the ValueChanged event. Dispose unhooks the handlers before releasing
 * the shades, the view and the slider outlet.
 */
using System;

using System.Linq;

using CoreGraphics;
using CoreImage;
using Foundation;
using AppKit;

using LanveNor.Common;
using LanveNor.Manager.PreferenceManager;
using LanveNor.Manager.ImageProcessingManager;
using Ui = LanveNor.Ui;


namespace LanveNor.Ui.Control
{
    [Register("CtmHueDeFringeController")]
    public class CtmHueDeFringeController : NSViewController
    {
#region - Define constant member -     
        /// <summary>
        /// Gap widths in points indexed by m_hueRange, so the index must stay within 0 to 10; every
        /// entry is even, so halving it in integer math loses nothing.
        /// </summary>
        int[] kRange = { 8, 12, 18, 22, 26, 30, 36, 40, 44, 48, 54 };
#endregion // Define constant member

#region - Define class member -
        private Ui.View.CtmTransparentView m_viewLeft;
        private Ui.View.CtmTransparentView m_viewRight;

        /// <summary>
        /// Index into kRange; Initialize sets it to 5, which gives a 30-point gap until HueRange is
        /// assigned.
        /// </summary>
        private int m_hueRange;
        [Outlet]
        private HueDeFringeSlider slider { get; set; }

#region - Event/Deledate -
        internal event EventHandler ValueChanged;

#endregion // event/deledate
#endregion // define class member
#region Constructors
#region - Init -
		private EAdjustmentParameters m_id;
// Called when created from unmanaged code
public CtmHueDeFringeController(IntPtr handle) : base(handle)
{
	Initialize ();
}

// Called when created directly from a XIB file
[Export("initWithCoder:")]
public CtmHueDeFringeController(NSCoder coder) : base(coder)
{
	Initialize ();
}
#endregion // init


// Call to load from the XIB/NIB file
public CtmHueDeFringeController() : base("CtmHueDeFringe", NSBundle.MainBundle)
{
	Initialize ();
}

// Shared initialization code
void Initialize ()
{
	m_hueRange = 5;
}
#endregion

public new CtmHueDeFringe View
{
    get
    {
        return (CtmHueDeFringe)base.View;
    }
}
        /// <summary>
        /// after Load() SubViews space
        /// </summary>
        public override void AwakeFromNib()
        {
            base.AwakeFromNib();
            // Hex channel values are divided by 255 to get the 0..1 floats that the shade
            // constructor takes.
            float gray = (float)(0x32 / 255.0);

            m_viewLeft = new Ui.View.CtmTransparentView(gray, gray, gray, (float)(0x80 / 255.0));
            // The left shade's origin comes from converting the slider frame from window
            // coordinates (null source view) into this view.
            CGRect rectLeft = View.ConvertRectFromView(slider.Frame, null);
            // Worked example: a 200-point slider with index 5 gives 200 / 2 - 30 / 2 = 85 points,
            // so each shade stops 15 points short of the centre.
            rectLeft.Width = (slider.Frame.Width / 2) - (kRange[m_hueRange] / 2);
            rectLeft.Height = slider.Frame.Height / 2;
            m_viewLeft.Frame = rectLeft;
            View.AddSubview(m_viewLeft);

            m_viewRight = new Ui.View.CtmTransparentView(gray, gray, gray, (float)(0x80 / 255.0));
            CGRect rectRight = slider.Frame;
            rectRight.Width = (slider.Frame.Width / 2) - (kRange[m_hueRange] / 2);
            // The right shade ends at the slider's right edge and starts where the left shade's
            // mirror begins. Its width matches the left shade, so the unshaded gap stays centred.
            rectRight.X = slider.Frame.Width - rectLeft.Width;
            rectRight.Height = slider.Frame.Height / 2;
            m_viewRight.Frame = rectRight;
            View.AddSubview(m_viewRight);

            // event handle
            slider.ValueChanged += HandleValueChanged;
            View.HandleButtonActivatedPlus += HandleButtonActivatedPlus;
            View.HandleButtonActivatedMinus += HandleButtonActivatedMinus;
        }

        protected override void Dispose(bool disposing)
        {
            // m_viewLeft is set only by AwakeFromNib, so it marks that the handlers were hooked
            // and the shades exist; unhooking comes first so no event reaches a disposed object.
            bool viewLoaded = disposing && null != m_viewLeft;
            if (viewLoaded)
            {
                View.HandleButtonActivatedPlus -= HandleButtonActivatedPlus;
                View.HandleButtonActivatedMinus -= HandleButtonActivatedMinus;
                slider.ValueChanged -= HandleValueChanged;
            }

            if (disposing && null != m_viewLeft)
            {
                m_viewLeft.Dispose();
                m_viewLeft = null;
            }

            if (disposing && null != m_viewRight)
            {
                m_viewRight.Dispose();
                m_viewRight = null;
            }

            if (viewLoaded)
            {
                // Skipped when AwakeFromNib never ran, since reading View on an unloaded
                // controller would load it first.
                View.Dispose();
            }

            if (disposing)
            {
                // The slider outlet is released only after its ValueChanged handler was removed
                // above.
                ReleaseDesignerOutlets();
            }

            base.Dispose(disposing);
        }

        #region - Property -

        public string BackgroundImage
        {
            set 
            {
                slider.BackgroundImage = value;
            }
        }
        public EAdjustmentParameters Id
        {
            get { return m_id; }
            set { m_id = value; }
        }
        public bool Enabled
        {
            get;
            set;
        }
        public int Den
        {
            get;
            set;
        }
        public int MinValue
        {
            get;
            set;
        }
        public int MaxValue
        {
            get;
            set;
        }
        public int TickMarksCount
        {
            get;
            set;
        }

        public int IntValue
        {
            get
            {
                // The slider works on a 0 to 100 scale and this property maps it to
                // MinValue..MaxValue; for example, with a span of 50 each slider step is half a
                // unit. The span must not be zero, and MinValue is applied as an offset.
                float range = 100f / (MaxValue - MinValue);
                return (int)(slider.IntValue / range) + MinValue;
            }
            set
            {
                float range = 100f / (MaxValue - MinValue);
                // Worked example: MinValue 0 and MaxValue 50 give a factor of 2, so 25 is stored
                // as slider value 50 and reads back as 50 / 2 + 0 = 25; fractions are truncated in
                // both directions.
                slider.IntValue = (int)((value - MinValue) * range);
            }
        }

        public int HueRange
        {
            get
            {
                return m_hueRange;
            }
            set
            {
                m_hueRange = value;
                // Resizes both shades immediately, so this setter must only be used after
                // AwakeFromNib and with an index inside kRange.
                updateWidth4Range();
            }
        }

        private void HandleValueChanged(object sender, EventArgs e)
        {
            if(null != ValueChanged)
            {
                ValueChanged(this, e);
            }
        }

        #endregion // Property

        private void updateWidth4Range()
        {
            // Uses the same width formula as AwakeFromNib; heights and the left X are kept, and
            // only the right shade is shifted so that its right edge stays at the slider width.
            nfloat newWidth = (slider.Frame.Width / 2) - (kRange[m_hueRange] / 2);

            CGRect newRectLeft = m_viewLeft.Frame;
            newRectLeft.Width = newWidth;
            m_viewLeft.Frame = newRectLeft;

            CGRect newRectRight = m_viewRight.Frame;
            newRectRight.Width = newWidth;
            newRectRight.X = slider.Frame.Width - newRectRight.Width;
            m_viewRight.Frame = newRectRight;
        }

        public void HandleButtonActivatedPlus(object sender, EventArgs e)
        {
            // Stops at the upper bound without raising ValueChanged.
            if (IntValue >= MaxValue)
            {
                return;
            }

            // The read, the add of 2 and the write each go through the IntValue mapping, so the
            // slider moves by 2 times the scale factor; the clamp below pulls any overshoot back
            // to MaxValue.
            IntValue += 2;

            if (IntValue > MaxValue)
            {
                IntValue = MaxValue;
            }

            // Raises ValueChanged with this controller as sender and null event args, the same
            // path a slider drag takes.
            HandleValueChanged(this, null);
        }

        public void HandleButtonActivatedMinus(object sender, EventArgs e)
        {
            if (IntValue <= MinValue)
            {
                return;
            }

            // Mirrors the plus step: moves down 2 units and clamps to MinValue.
            IntValue -= 2;

            if (IntValue < MinValue)
            {
                IntValue = MinValue;
            }

            HandleValueChanged(this, null);
        }

        private void ReleaseDesignerOutlets()
        {
            if (null != slider)
            {
                slider.Dispose();
                slider = null;
            }
        }
    }
}
