/*
 * Table view for photo information with row selection turned off; both constructors install a
 * PhotoInfoViewDelegate built with this view, and Dispose detaches that delegate before the base
 * disposal.
 */
using System;
using CoreGraphics;
using Foundation;
using UIKit;

namespace LanveNor.Ui.Control
{
    public class CtmPhotoInfoView : UITableView
    {
		public CtmPhotoInfoView() 
        {
			AllowsSelection = false;
			base.Delegate = new PhotoInfoViewDelegate(this);
        }
        public CtmPhotoInfoView(CGRect gRect) : base(gRect)
        {
			AllowsSelection = false;
			base.Delegate = new PhotoInfoViewDelegate(this);
		}
        protected override void Dispose(bool disposing)
        {
            base.Delegate = null;
            base.Dispose(disposing);
        }
        /// <summary>
        /// Each of these setters replaces one part of the frame and keeps the other part unchanged.
        /// </summary>
        public void SetFrameOrigin(CGPoint point)
        {
            this.Frame = new CGRect(point, this.Frame.Size);
        }

        public void SetFrameSize(CGSize size)
        {
            this.Frame = new CGRect(this.Frame.Location, size);
        }
    }
}
