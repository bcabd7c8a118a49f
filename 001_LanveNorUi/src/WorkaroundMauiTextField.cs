/*
 * A MauiTextField with a rounded-rect border and clipping. It exposes selectedTextRange to
 * Objective-C under that selector and forwards reads and writes to the inherited
 * SelectedTextRange.
 */
using CoreGraphics;
using Foundation;
using ObjCRuntime;
using UIKit;
using Microsoft.Maui;
using Microsoft.Maui.Handlers;
using Microsoft.Maui.Platform;

namespace LanveNor.Ui
{
	// workaround for https://github.com/dotnet/maui/issues/19667
	public class WorkaroundMauiTextField : MauiTextField
	{
		public WorkaroundMauiTextField()
		{
			BorderStyle = UITextBorderStyle.RoundedRect;
			ClipsToBounds = true;
		}

		// [WORKAROUND:MauiTextField doesn't support "selectedTextRange"] issue:18976
		[Export("selectedTextRange")]
		public new UITextRange SelectedTextRange
		{
			get
			{
				return base.SelectedTextRange;
			}
			set
			{
				base.SelectedTextRange = value;
			}
		}
	}
}
