/*
 * Provides a touchable bar control that paints a bundled image and reports each press-and-release
 * as a pair of points in window coordinates. TouchesBegan stores the start point in m_ptOld.
 * TouchesEnded passes it, along with the end point, to SectionBarMouseUp subscribers through
 * SectionBarMouseUpEventArgs, then clears it.
 */
using Foundation;
using UIKit;

namespace LanveNor.Ui.Forms
{
    public class SectionBarMouseUpEventArgs
    {
        public CoreGraphics.CGPoint MouseDownLocation { get; private set; }
        public CoreGraphics.CGPoint Location { get; private set; }

        public SectionBarMouseUpEventArgs(CoreGraphics.CGPoint mouseDownLocation, CoreGraphics.CGPoint location)
        {
            MouseDownLocation = mouseDownLocation;
            Location = location;
        }
    }

    public class CtmSectionBar : UIControl
    {
        /// <summary>
        /// The values are distinct single bits, so they can be OR-ed together into one PaletteType.
        /// </summary>
        public enum PALETTE_TYPE : uint
        {
            PALETTE1 = 0x1,
            PALETTE2 = 0x2,
            GUIDE    = 0x4
        }

        public int idx;

        CoreGraphics.CGPoint m_ptOld;
        UIImage img;

        public PALETTE_TYPE PaletteType { get; set; }

        internal event SectionBarMouseUpEventHandler SectionBarMouseUp;

        public CtmSectionBar()
        {
            AppDelegate app = UIApplication.SharedApplication.Delegate as AppDelegate;
            img = app.GetResourceImage("section_bar.png");
        }

        public override void Draw(CoreGraphics.CGRect rect)
        {
            img.Draw(rect, CoreGraphics.CGBlendMode.Normal, 1f);

            // Only the bar whose idx is 0 gets a one-point black line along the top edge of the
            // drawn rect.
            if (idx == 0)
            {
                CoreGraphics.CGRect frame = rect;
                frame.Height = 1;

                UIColor.Black.SetFill();
                UIBezierPath.FromRect(frame).Fill();
            }
        }

        public override void TouchesBegan(NSSet touches, UIEvent evt)
        {
            base.TouchesBegan(touches, evt);

            UITouch[] uITouches = touches.ToArray<UITouch>();
            // Only the first touch in the set is used. The point is taken in window coordinates so
            // that it is in the same space as the end point read in TouchesEnded.
            m_ptOld = uITouches[0].LocationInView(uITouches[0].Window);
        }

        public override void TouchesEnded(NSSet touches, UIEvent evt)
        {
            base.TouchesEnded(touches, evt);

            if( SectionBarMouseUp != null)
            {
                UITouch[] uITouches = touches.ToArray<UITouch>();
                SectionBarMouseUp.Invoke(this, new SectionBarMouseUpEventArgs(m_ptOld, uITouches[0].LocationInView(uITouches[0].Window)));
            }
            // The start point is cleared whether or not the event had any subscribers.
            m_ptOld = CoreGraphics.CGPoint.Empty;
        }
    }
}
