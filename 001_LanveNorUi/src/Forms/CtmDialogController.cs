/*
 * Serves as a base window controller for modal dialogs. When the window loads, it tints the window
 * dark grey and maps Return and Escape from the window's key-down event to clicks on the
 * registered OK and Cancel buttons. When a registered button fires, it ends the application's
 * modal session with a RETURN_CODE value. Subclasses call SetupTextButton to skin a CtmButton and
 * wire it to one of four result handlers, and only buttons passed through it are seen by the key
 * handling. OK and Cancel also close the window, while Update and Lens Update only stop the modal
 * loop.
 */
using System;
using Foundation;
using AppKit;
using SD = System.Drawing;
using CoreGraphics;
using LanveNor.Ui.Control;
using LanveNor.Common;

namespace LanveNor.Ui.Forms
{
    /// <summary>
    /// Carries the key code of one key-down event to subscribers such as HandleNotifyKeyDown.
    /// </summary>
    public class KeyDownEventArgs
    {
        public NSKey Keycode { get; private set; }
        public KeyDownEventArgs(NSKey keycode) 
        {
            Keycode = keycode;
        }
    }
    [Register ("CtmDialogController")]
    public class CtmDialogController : NSWindowController
    {
        /// <summary>
        /// Values passed to StopModalWithCode are OK 0, CANCEL 1, ERROR 2, UPDATE 3 and LENSUPDATE
        /// 4, and the code that ran the modal session receives them. ERROR has no button handler in
        /// this class.
        /// </summary>
        public enum RETURN_CODE { OK = 0, CANCEL, ERROR, UPDATE, LENSUPDATE }

        /// <summary>
        /// Stays null until SetupTextButton registers a button for OK, and while it is null the
        /// Return shortcut does nothing.
        /// </summary>
        private CtmButton m_btnOk;
        private CtmButton m_btnCancel;
        private CtmButton m_btnUpdate;
        private CtmButton m_btnLensUpdate;
        #region Constructors

        // Called when created from unmanaged code
        public CtmDialogController (IntPtr handle) : base (handle)
        {
            Initialize ();
        }
        // Called when created directly from a XIB file
        [Export ("initWithCoder:")]
        public CtmDialogController (NSCoder coder) : base (coder)
        {
            Initialize ();
        }

        public CtmDialogController(string xib) : base(xib)
        {
            Initialize();
        }

        // Shared initialization code
        void Initialize ()
        {
        }

        #endregion

        //strongly typed window accessor
        public new CtmDialog Window {
            get { return (CtmDialog)base.Window; }
        }

        public override void AwakeFromNib ()
        {
            base.AwakeFromNib ();
            // The three channels share one value, so the background is a neutral dark grey of
            // about 44 out of 255.
            float r = 0.17254902f, g = 0.17254902f, b = 0.17254902f;
            Window.BackgroundColor = NSColor.FromDeviceRgba (r, g, b, 1.0f);
            // This requires the nib's window to be a CtmDialog, because the Window accessor casts
            // and would throw for any other window class.
            Window.NotifyKeyDown += HandleNotifyKeyDown;
        }

        /// <summary>
        /// PerformClick raises the button's Activated event, so a key press runs the same dialogOk
        /// or dialogCancel path as a mouse click.
        /// </summary>
        void HandleNotifyKeyDown (object sender, KeyDownEventArgs e)
        {
            if (e.Keycode == NSKey.Return && m_btnOk != null) 
            {
                m_btnOk.PerformClick (this);
            }
            if (e.Keycode == NSKey.Escape && m_btnCancel != null)
            {
                m_btnCancel.PerformClick (this);
            }
        }

        /// <summary>
        /// Window is touched only when disposing is true, while the button references are dropped
        /// in both cases.
        /// </summary>
        protected override void Dispose (bool disposing)
        {
            if (disposing)
                Window.NotifyKeyDown -= HandleNotifyKeyDown;

            if (m_btnOk != null) 
            {
                m_btnOk = null;
            }
            if (m_btnCancel != null) 
            {
                m_btnCancel = null;
            }
            if (m_btnUpdate != null) 
            {
                m_btnUpdate = null;
            }
            if (m_btnLensUpdate != null) 
            {
                m_btnLensUpdate = null;
            }

            if (disposing)
            {
                // The color assigned in AwakeFromNib is disposed and replaced with clear so the
                // window no longer refers to the released object.
                Window.BackgroundColor.Dispose ();
                Window.BackgroundColor = NSColor.Clear;
            }
            base.Dispose (disposing);
        }
      
        public virtual void dialogOk (object sender, EventArgs e)
        {
            NSApplication.SharedApplication.StopModalWithCode ((int)RETURN_CODE.OK);
            Close ();
        }
        public virtual void dialogCancel (object sender, EventArgs e)
        {
            NSApplication.SharedApplication.StopModalWithCode ((int)RETURN_CODE.CANCEL);
            Close ();
        }

        /// <summary>
        /// The window is left open after the modal loop stops, unlike in dialogOk and dialogCancel,
        /// so the caller decides whether to close or rerun it.
        /// </summary>
        public virtual void dialogUpdate (object sender, EventArgs e)
        {
            NSApplication.SharedApplication.StopModalWithCode ((int)RETURN_CODE.UPDATE);
        }

        public virtual void dialogLensUpdate (object sender, EventArgs e)
        {
            NSApplication.SharedApplication.StopModalWithCode ((int)RETURN_CODE.LENSUPDATE);
        }

        protected void RenameUserInterfaceItems(NSView[] items)
        {
        }

        /// <summary>
        /// UPDATE and LENSUPDATE buttons always get the 155 image set and ignore bLarge. OK and
        /// CANCEL buttons get the 108 set, or the unsuffixed set when bLarge is true. ERROR gets
        /// images only, with no handler. Each call adds a handler to the button passed in.
        /// </summary>
        protected void SetupTextButton(CtmButton btn, RETURN_CODE code, bool bLarge = false)
        {
            // The app delegate must be an AppDelegate, otherwise appD is null and the
            // SetupButtonImage call throws.
            AppDelegate appD = NSApplication.SharedApplication.Delegate as AppDelegate;
            if (code == RETURN_CODE.UPDATE)
            {
                appD.SetupButtonImage(btn, "Universal_Btn_stay155.png", "Universal_Btn_rollover155.png", "Universal_Btn_click155.png", "");
                m_btnUpdate = btn;
                m_btnUpdate.Activated += dialogUpdate;
            }
            else if (code == RETURN_CODE.LENSUPDATE)
            {
                appD.SetupButtonImage(btn, "Universal_Btn_stay155.png", "Universal_Btn_rollover155.png", "Universal_Btn_click155.png", "");
                m_btnLensUpdate = btn;
                m_btnLensUpdate.Activated += dialogLensUpdate;
            }
            else
            {
                if (!bLarge)
                    appD.SetupButtonImage(btn, "Universal_Btn_stay108.png", "Universal_Btn_rollover108.png", "Universal_Btn_click108.png", "");
                else
                    appD.SetupButtonImage(btn, "Universal_Btn_stay.png", "Universal_Btn_rollover.png", "Universal_Btn_click.png", "");

                if (code == RETURN_CODE.OK)
                {
                    m_btnOk = btn;
                    m_btnOk.Activated += dialogOk;
                }
                else if (code == RETURN_CODE.CANCEL)
                {
                    m_btnCancel = btn;
                    m_btnCancel.Activated += dialogCancel;
                }
            }
        }
    }
}
