/*
 * Draws an outline-view cell as an optional 16x16 icon followed by white caption text, and places
 * the edit field editor to the right of that icon.
 */
using System;
using LanveNor.Common;
using Foundation;
using AppKit;
using CoreGraphics;

namespace LanveNor.Ui.Control
{
	public class TreeIconedCell : NSTextFieldCell
	{
		#region アイコン表示を行うカラムの描画するために記述してあります。

		/// <summary> Attributes用のディレクトリー </summary>
		NSMutableDictionary attribDict;

		/// <summary>
		/// The icon is inset by one margin and the text by a second margin after it, so the text
		/// starts 16 + 3 * 2 = 22 points in from the cell's left edge.
		/// </summary>
		static int ICON_SIZE_WIDTH = 16;
		static int ICON_SIZE_HEIGHT = 16;
		static int MARGIN_X = 3;

		//-(id)initWithCoder:(NSCoder *)decoder
		public TreeIconedCell (IntPtr handle)
			: base (handle)
		{
			// Initialize this object's minimal state
			Initialize ();
		}

		[Export("initWithCoder:")]
		public TreeIconedCell (NSCoder coder)
			: base (coder)
		{
			// Initialize this object's minimal state
			Initialize ();
		}

		//--(void)Initialize
		void Initialize ()
		{
			// Set default property values
			attribDict = new NSMutableDictionary ();

			// Important attributes
			attribDict.SetValueForKey(NSColor.White, NSStringAttributeKey.ForegroundColor);

		}

		// Default constructor
		public TreeIconedCell ()
		{
			// Initialize this object's minimal state
			Initialize ();
		}

		// Clean up any base objects
		protected override void Dispose(bool disposing)
		{
			// イメージのリリース
			if (_Image != null) {
				_Image.Dispose ();
				_Image = null;
			}

			// Dispose
			base.Dispose (disposing);
		}

		NSImage _Image;
		//-(NSImage*)Image
		public override NSImage Image{
			get{ return _Image; }
			// The cell owns its image: assigning a new one disposes the previous one, and Dispose
			// releases the current one.
			set {
				// リリース
				if (_Image != null) _Image.Dispose();
				_Image = value;
			}
		}

		//-(NSText *)FieldEditorForView:(NSView *)aControlView
		public override NSTextView FieldEditorForView (NSView aControlView)
		{
			// The control view must be an NSOutlineView; with no row selected, no field editor is
			// returned.
			var outlineView = (NSOutlineView)aControlView;
			var selectedRowIndexes = outlineView.SelectedRows;

			// 選択位置の更新
			if (selectedRowIndexes.Count < 1) {
				return null;
			} 
			var frame = outlineView.GetCellFrame (0, (Int32)selectedRowIndexes.FirstIndex);
			// The editor covers column 0 of the first selected row, shifted right and narrowed by
			// 22 points so that it sits beside the icon.
			frame.X += ICON_SIZE_WIDTH + (MARGIN_X * 2);
			frame.Width -= ICON_SIZE_WIDTH + (MARGIN_X * 2);
			return new NSTextView (frame){ FieldEditor = true };
		}

		//-(void)DrawInteriorWithFrame:(NSRect)cellFrame inView:(NSView *)controlView
		public override void DrawInteriorWithFrame (CGRect cellFrame, NSView inView)
		{
			var imageSize = CGSize.Empty;

			if (Image != null) {
				//Image
				imageSize.Width = ICON_SIZE_WIDTH;
				imageSize.Height = ICON_SIZE_HEIGHT;

				var pos = new CGPoint (cellFrame.X, cellFrame.Y);
				pos.X += MARGIN_X;

				// The image is resized to 16x16 and drawn one margin in from the cell's left edge,
				// at the cell's top Y.
				Image.Size = imageSize;

				Image.Draw(new CGRect(pos, imageSize), CGRect.Empty,
					NSCompositingOperation.SourceOver, 1.0f, true, null);
			}

			// Title
			var captionString = (NSString)this.StringValue;

			var captionRect = new CGRect (MARGIN_X,
				cellFrame.Y, 0, 0);

			captionRect.X = cellFrame.X + MARGIN_X;
			if (imageSize.Width > 0) {
				// There is an image - so indent the text
				captionRect.X += imageSize.Width + MARGIN_X;
			}
			// The text width is whatever remains of the cell after the indent; for example, a
			// 200-point cell gives 178 points with an icon and 197 without.
			captionRect.Width = cellFrame.Width - (captionRect.X - cellFrame.X);

			captionRect.Height = cellFrame.Height;

			// 表示する文字列がある場合に文字を描画する
			var text_Length = captionString.Length;	
			// An empty string draws nothing; otherwise the caption is drawn with the white
			// foreground attributes built in Initialize.
			if (0 < text_Length) {
				captionString.DrawString (captionRect, attribDict);
			}
		}
		#endregion
	}
}
