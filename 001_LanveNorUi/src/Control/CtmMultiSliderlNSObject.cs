/*
 * An Objective-C action target that forwards slider control events to the owning CtmMultiSlider.
 * The touchDown:, drag: and touchUp: selectors record the drag phase in Dragging as 0, 1 and 2.
 * ValueChanged: calls the slider's ValueChanged with a null event argument.
 */
using System;

using UIKit;
using Foundation;
using CoreGraphics;

using LanveNor.Common;

namespace LanveNor.Ui.Control
{
	//--------------------------------------------------------------------------
	//  NSObject for CtmMultiSlider Slider
	//--------------------------------------------------------------------------
	public class CtmMultiSliderlNSObject : NSObject
	{
		private CtmMultiSlider? slider;

		public CtmMultiSliderlNSObject(CtmMultiSlider? parent)
		{
			slider = parent;
		}

		[Action("touchDown:")]
		public void TouchDown(NSObject sender)
		{
			slider!.Dragging = 0;
		}

		[Action("drag:")]
		public void Drag(NSObject sender)
		{
			slider!.Dragging = 1;
		}
		
		[Action("touchUp:")]
		public void TouchUp(NSObject sender)
		{
			slider!.Dragging = 2;
		}

		[Action("ValueChanged:")]
		public void HandleSliderChanged(NSObject sender)
		{
			slider?.ValueChanged(sender, null);
		}
	}
}
