/*
 * Builds the main window's toolbar. Each identifier in itemIDs becomes a fixed-size 35x35 image
 * button with a localized label and tooltip, plus an overflow menu item. Both the button and the
 * menu item carry the identifier's index in itemIDs as their Tag and route clicks to
 * HandleActivated, which raises ToolbarItemClicked. Index2Identifier turns that Tag back into an
 * identifier. The same itemIDs array serves as the default, allowed and selectable list, so the
 * toolbar's order is the array's order.
 */
using System;
using AppKit;
using CoreGraphics;
using Foundation;
using LanveNor.Manager;
using LanveNor.Ui.Utilities;

namespace LanveNor.Ui.Control
{
	internal class MainToolbarDelegate : NSToolbarDelegate
	{
		// size info
		public const int kToolBarItemWidth = 35;
		/// <summary>
		/// The toolbar item's MinSize and MaxSize are both set from this width and height, which
		/// fixes the item at 35x35.
		/// </summary>
		public const int kToolBarItemHeight = 35;

		// ItemID info
		public const String kFlexibleSpaceItemID = "FlexibleSpace";
		/// <summary>
		/// These strings are both toolbar identifiers and the case labels in WillInsertItem, so
		/// renaming one here changes which branch configures its button.
		/// </summary>
		public const String kSaveToolbarItemID		= "Save";
		public const String kInfoToolbarItemID		= "Info";
		public const String kRotateRToolbarItemID	= "Rotate R";
		public const String kRotateLToolbarItemID	= "Rotate L";
		public const String kSlideShowToolbarItemID	= "SlideShow";
		public const String kPrintToolbarItemID		= "Print";
		public const String kMarkToolbarItemID		= "Mark";
		public const String kMonochromeToolbarItemID= "Monochrome";
		public const String kLockToolbarItemID		= "Lock";
		public const String kDeleteToolbarItemID	= "Delete";
		public const String kReviewToolbarItemID	= "Review";
		public const String kNewReviewToolbarItemID	= "NewReview";

		/// <summary>
		/// Returns the itemIDs array itself, so the toolbar data source methods and the index
		/// lookups all read the same array.
		/// </summary>
		string[] ToolBarItems {
			get { return itemIDs; }
		}

		/// <summary>
		/// Raised with the clicked NSButton or NSMenuItem as sender; each one's Tag is the index
		/// Identifier2Index gives for its identifier.
		/// </summary>
		internal event EventHandler ToolbarItemClicked;

		// ToolBar Validation delegate
		internal IToolbarItemValidation itemDelegate { get; set; }

		/// <summary>
		/// The position of an entry is the Tag value its button and menu item get. Inserting or
		/// reordering entries shifts every later index that subscribers map through
		/// Index2Identifier. The flexible space entry sits at index 10 and has no case in
		/// WillInsertItem.
		/// </summary>
		public readonly string[] itemIDs = {
			kSaveToolbarItemID,
			kInfoToolbarItemID,
			kRotateLToolbarItemID,
			kRotateRToolbarItemID,
			kSlideShowToolbarItemID,
			kPrintToolbarItemID,

			kMarkToolbarItemID,
			kMonochromeToolbarItemID,
			kLockToolbarItemID,
			kDeleteToolbarItemID,
			NSToolbar.NSToolbarFlexibleSpaceItemIdentifier,
			kReviewToolbarItemID, 
			kNewReviewToolbarItemID 
		};

		// Constructor
		internal MainToolbarDelegate(IToolbarItemValidation delegateTarget)
		{
			// Stored and passed into every ToolbarItem created in WillInsertItem.
			itemDelegate = delegateTarget;
		}

		#region - ToolbarDelegate -
		/// <summary>
		/// Each call creates a new ToolbarItem and a new custom button. An identifier with no
		/// matching case gets an empty label and tooltip and no images.
		/// </summary>
		public override NSToolbarItem WillInsertItem(NSToolbar toolbar, string itemIdentifier, bool willBeInserted)
		{
			ToolbarItem tbItem = new ToolbarItem(itemIdentifier, itemDelegate);
			CtmButton btnTarget = new CtmButton {
				Frame = new CGRect (CGPoint.Empty, new CGSize (kToolBarItemWidth, kToolBarItemHeight)), 
				Cell = (NSButtonCell)(new CtmButtonCell ())
			};

			btnTarget.BezelStyle = NSBezelStyle.Rounded;
			string strItemName = "";
			string strNonMenuState = "";
			string strText;
			btnTarget.Title = "";
			// An identifier not in itemIDs gets Tag -1.
			btnTarget.Tag = Identifier2Index(itemIdentifier); // To Get Validation Flag(This Data's Use is same)
			btnTarget.Target = this;
			// A new handler is attached to each newly created button, so every inserted item
			// reports its clicks through ToolbarItemClicked.
			btnTarget.Activated += HandleActivated;

			LanveNor.Manager.PreferenceManager.StringTxtData txtData = null;
			// Every case reads a resource key through Utility.GetStringTxt4Control and falls back
			// to an empty string when it returns null. The text is used as the label, the tooltip
			// and the overflow menu title, and the case then passes four image names to
			// SetupButton.
			switch (itemIdentifier)
			{
			case kSaveToolbarItemID:
				txtData = Utility.GetStringTxt4Control ("E_STR_TOOLCHIP_SAVEIMAGEAS");
				strText = (txtData != null) ? txtData.Text : "";
				strNonMenuState = strText;
				strItemName = strText;
				SetupButton (btnTarget, "Image_Sv_Stay.png", "Image_Sv_Rollover.png", "Image_Sv_Click.png", "Image_Sv_nonActive.png", strNonMenuState);
				break;
			case kInfoToolbarItemID:
				txtData = Utility.GetStringTxt4Control ("E_STR_TOOLCHIP_IMAGEINFO");
				strText = (txtData != null) ? txtData.Text : "";
				strNonMenuState = strText;
				strItemName = strText;
				SetupButton (btnTarget, "Info_stay.png", "Info_rollover.png", "Info_click.png", "Info_nonActive.png", strNonMenuState);
				break;
			case kRotateRToolbarItemID:
				txtData = Utility.GetStringTxt4Control ("E_STR_TOOLCHIP_ROTATE_RIGHT");
				strText = (txtData != null) ? txtData.Text : "";
				strNonMenuState = strText;
				strItemName = strText;
				SetupButton (btnTarget, "Rotate_R_stay.png", "Rotate_R_rollover.png", "Rotate_R_click.png", "Rotate_R_non_active.png", strNonMenuState);
				break;
			case kRotateLToolbarItemID:
				txtData = Utility.GetStringTxt4Control ("E_STR_TOOLCHIP_ROTATE_LEFT");
				strText = (txtData != null) ? txtData.Text : "";
				strNonMenuState = strText;
				strItemName = strText;
				SetupButton (btnTarget, "Rotate_L_stay.png", "Rotate_L_rollover.png", "Rotate_L_click.png", "Rotate_L_non_active.png", strNonMenuState);
				break;
			case kSlideShowToolbarItemID:
				txtData = Utility.GetStringTxt4Control ("E_STR_TOOLCHIP_SLIDESHOW");
				strText = (txtData != null) ? txtData.Text : "";
				strNonMenuState = strText;
				strItemName = strText;
				SetupButton (btnTarget, "Slideshow_stay.png", "Slideshow_rollover.png", "Slideshow_click.png", "Slideshow_nonActive.png", strNonMenuState);
				break;
			case kPrintToolbarItemID:
				txtData = Utility.GetStringTxt4Control ("E_STR_TOOLCHIP_PRINT");
				strText = (txtData != null) ? txtData.Text : "";
				strNonMenuState = strText;
				strItemName = strText;
				SetupButton (btnTarget, "Prt_stay.png", "Prt_rollover.png", "Prt_click.png", "Prt_nonActive.png", strNonMenuState);
				break;
			case kMarkToolbarItemID:
				txtData = Utility.GetStringTxt4Control ("E_STR_TOOLCHIP_MARK");
				strText = (txtData != null) ? txtData.Text : "";
				strNonMenuState = strText;
				strItemName = strText;
				SetupButton (btnTarget, "Mark_stay.png", "Mark_rollover.png", "Mark_click.png", "Mark_non_active.png", strNonMenuState);
				break;
			case kMonochromeToolbarItemID:
				txtData = Utility.GetStringTxt4Control ("E_STR_TOOLCHIP_MONOCHROME_MK");
				strText = (txtData != null) ? txtData.Text : "";
				strNonMenuState = strText;
				strItemName = strText;
				SetupButton (btnTarget, "Mono_stay.png", "Mono_rollover.png", "Mono_click.png", "Mono_non_active.png", strNonMenuState);
				break;
			case kLockToolbarItemID:
				txtData = Utility.GetStringTxt4Control ("E_STR_TOOLCHIP_LOCK");
				strText = (txtData != null) ? txtData.Text : "";
				strNonMenuState = strText;
				strItemName = strText;
				SetupButton (btnTarget, "Lock_stay.png", "Lock_rollover.png", "Lock_click.png", "Lock_non_active.png", strNonMenuState);
				break;
			case kDeleteToolbarItemID:
				txtData = Utility.GetStringTxt4Control ("E_STR_TOOLCHIP_DELETE");
				strText = (txtData != null) ? txtData.Text : "";
				strNonMenuState = strText;
				strItemName = strText;
				SetupButton (btnTarget, "Delete_stay.png", "Delete_rollover.png", "Delete_click.png", "Delete_non_active.png", strNonMenuState);
				break;
			case kReviewToolbarItemID:
				txtData = Utility.GetStringTxt4Control ("E_STR_TOOLCHIP_REVIEW");
				strText = (txtData != null) ? txtData.Text : "";
				strNonMenuState = strText;
				strItemName = strText;
				SetupButton (btnTarget, "Review_stay.png", "Review_rollover.png", "Review_click.png", "Review_non_active.png", strNonMenuState);
				break;
			case kNewReviewToolbarItemID:
				txtData = Utility.GetStringTxt4Control ("E_STR_TOOLCHIP_NEW_REVIEW");
				strText = (txtData != null) ? txtData.Text : "";
				strNonMenuState = strText;
				strItemName = strText;
				SetupButton (btnTarget, "Open_New_Stay.png", "Open_New_rollover.png", "Open_New_Click.png", "Open_New_non_active.png", strNonMenuState);
				break;
			}

			// The button is installed as the item's view, so clicks arrive through the button's
			// Activated event.
			tbItem.View = btnTarget;
			tbItem.Label = strItemName;

			// Equal minimum and maximum sizes keep the toolbar from stretching or shrinking the
			// item.
			tbItem.MinSize = new CGSize (kToolBarItemWidth, kToolBarItemHeight);
			tbItem.MaxSize = new CGSize (kToolBarItemWidth, kToolBarItemHeight);

			// Toolbar OverFlow Menu Item
			NSMenuItem menuItem = new NSMenuItem(strItemName);
			// Shares its Tag and handler with the button, so a click from the overflow menu
			// reaches subscribers the same way as a toolbar click.
			menuItem.Tag = Identifier2Index(itemIdentifier);
			menuItem.Target = this;
			menuItem.Activated += HandleActivated;
			tbItem.MenuFormRepresentation = menuItem;

			return tbItem;
		}
		#endregion - ToolbarDelegate -

		#region - ToolbarDataSource -
		/// <summary>
		/// Returning the same array from all three data source methods makes the full item set the
		/// default layout, the allowed set and the selectable set.
		/// </summary>
		public override string[] DefaultItemIdentifiers(NSToolbar toolbar)
		{
			return ToolBarItems;
		}
		
		public override string[] AllowedItemIdentifiers(NSToolbar toolbar)
		{
			return ToolBarItems;
		}

		public override string[] SelectableItemIdentifiers(NSToolbar toolbar)
		{
			return ToolBarItems;
		}

		public override void WillAddItem(Foundation.NSNotification notification)
		{
		}
		
		public override void DidRemoveItem(Foundation.NSNotification notification)
		{
		}
		#endregion - ToolbarDataSource -

		/// <summary>
		/// Does a linear search by string equality and returns the first matching index, or -1 when
		/// nothing matches.
		/// </summary>
		int Identifier2Index(String itemIdentifier)
		{
			int intRtn = -1;
			for (int i = 0; i < ToolBarItems.Length;i++)
			{
				if (itemIDs[i] == itemIdentifier)
				{
					intRtn = (int)i;
					break;
				}
			}
			return intRtn;
		}

		/// <summary>
		/// The inverse of Identifier2Index. An index outside 0..Length-1, including -1, gives an
		/// empty string.
		/// </summary>
		public string Index2Identifier(int nIdx)
		{
			string stringRtn = "";
			if (0 <= nIdx &&  nIdx < ToolBarItems.Length)
			{
				stringRtn = ToolBarItems[nIdx];
			}
			return stringRtn;
		}

		/// <summary>
		/// Images are attached through the application delegate cast to AppDelegate. When no
		/// tooltip is passed, it is set to an empty string.
		/// </summary>
		private void SetupButton(NSButton target, string stayImage, string rolloverImage, string downImage, string disableImage="", string toolHint="")
		{
			// Atach image to Button
			(NSApplication.SharedApplication.Delegate as AppDelegate).SetupButtonImage(target, stayImage, rolloverImage, downImage, disableImage);
			target.ToolTip = toolHint;
		}

		#region - Private Methods(Event Handling) -
		private void HandleActivated(Object sender, EventArgs e)
		{
			// With no subscriber, a click does nothing.
			if (ToolbarItemClicked != null)
			{
				ToolbarItemClicked (sender, e);
			}
		}
		#endregion - Private Methods(Event Handling) -
		
	}
}
