/*
 * A lazily created singleton that loads seven cursors from bundled images once and chooses which
 * one the picture box should show. getCurrentCursor gives picker mode priority. Any mode other
 * than SELF_NONE decides the result on its own, mapping LAS and LAE, SKIN and FGR to cursors and
 * returning false for any other mode. Only when no picker mode is set does loupe lock select the
 * lock cursor. Destroy disposes the instance and clears the static reference, so the next
 * getInstance call builds a fresh one.
 */
using AppKit;
using CoreGraphics;

using LanveNor.Common;

namespace LanveNor.Ui.Control 
{
	//--------------------------------------------------------------------------
	//  CursorManager for PictureBox
	//--------------------------------------------------------------------------
	public class CursorManager : Foundation.NSObject
	{
		// SingleTon object
		private static CursorManager? m_instance = null;
		// Cursor objects
		public NSCursor? curLAE { get; private set; }
		public NSCursor? curEyeDrop { get; private set; }
		public NSCursor? curFRG { get; private set; }
		public NSCursor? curLoupeLock { get; private set; }
		public NSCursor? curHandPalm { get; private set; }
		public NSCursor? curHandGraps { get; private set; }
		public NSCursor? curLoupePlus { get; private set; }

		public static CursorManager getInstance() {
			if (m_instance == null) {
				m_instance = new CursorManager();
			}
			return m_instance;
		}

		private CursorManager()
		{
			// The image wrapper is disposed once the cursor has been built from it. The point is
			// the hot spot, the image position that tracks the pointer.
			using (var img = NSImage.ImageNamed("lae_cursor.png"))
			{
				curLAE = new NSCursor(img, new CGPoint(8, 19));
			}
			using (var img = NSImage.ImageNamed("eyedropcursor.png"))
			{
				curEyeDrop = new NSCursor(img, new CGPoint(1, 14));
			}
			using (var img = NSImage.ImageNamed("frg_cursor.png"))
			{
				curFRG = new NSCursor(img, new CGPoint(5, 17));
			}
			using (var img = NSImage.ImageNamed("lopelock_icon.png"))
			{
				curLoupeLock = new NSCursor(img, new CGPoint(6, 10));
			}
			using (var img = NSImage.ImageNamed("hand_01.png"))
			{
				// Both hand cursors put their hot spot at the image origin.
				curHandPalm = new NSCursor(img, new CGPoint(0, 0));
			}
			using (var img = NSImage.ImageNamed("hand_02.png"))
			{
				curHandGraps = new NSCursor(img, new CGPoint(0, 0));
			}
			using (var img = NSImage.ImageNamed("loupe_plus.png"))
			{
				curLoupePlus = new NSCursor(img, new CGPoint(0, 0));
			}
		}

		// 해제
		public void Destroy()
		{
			m_instance!.Dispose();
			// Clearing the static reference lets getInstance reload every cursor on its next call.
			m_instance = null;
		}

		protected void Dispose(bool disposing)
		{
			return;
		}


		public bool getCurrentCursor(
			E_SELF_ADJ ePickerMode,		// [i] 미리보기 ピッカー
			bool	   bLoupeMode,		// [i] ルーペ사용중
			bool       bLoupeLockMode,	// [i] ルーペ固定ロック중
			ref NSCursor? cursor)		// [o] 표시するカーソル
		{
			bool retdSts= false;
			// The output is cleared first, so every false result comes with a null cursor.
			cursor = null;

			if (ePickerMode != E_SELF_ADJ.SELF_NONE)
			{
				switch (ePickerMode)
				{
				case E_SELF_ADJ.SELF_LAS:
				case E_SELF_ADJ.SELF_LAE:
					cursor = curLAE;
					retdSts = true;
					break;

				case E_SELF_ADJ.SELF_SKIN:
					cursor = curEyeDrop;
					retdSts = true;
					break;

				case E_SELF_ADJ.SELF_FGR:
					cursor = curFRG;
					retdSts = true;
					break;

				default: /* Do nothing. */	break;
				}
				// For example, SKIN with loupe lock set still yields the eyedropper, because this
				// return skips the lock check.
				return retdSts;
			}

			if (bLoupeLockMode) {
				cursor = curLoupeLock;
				retdSts = true;
			}
		
			return retdSts;
		}
	}
}
