/*
 * A text field that reports each edit to a single listener. When an edit is signalled, DidChange
 * passes the editing text view to MyEventDidChange if one is set, and Dispose drops that delegate.
 */
using System;
using System.Linq;

using Foundation;
using AppKit;
using LanveNor.Ui.Control;

namespace LanveNor.Ui
{
    [Register("CtmTextInputView")]
    public class CtmTextInputView : NSTextField
    {
        #region Constructors

        // Called when created from unmanaged code
        public CtmTextInputView(IntPtr handle)
            : base(handle)
        {
            Initialize();
        }

        // Called when created directly from a XIB file
        [Export("initWithCoder:")]
        public CtmTextInputView(NSCoder coder)
            : base(coder)
        {
            Initialize();
        }

        // Shared initialization code
        void Initialize()
        {
        }
        #endregion

        #region override
        public override void AwakeFromNib()
        {
            base.AwakeFromNib();
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);

            if (MyEventDidChange != null)
            {
                MyEventDidChange = null;
            }
        }

        public override void DidChange(NSNotification notification)
        {
            // The notification's object is the text view doing the editing, not this field, and
            // the cast throws if the object is any other type.
            NSTextView change = (NSTextView)notification.Object;
            if (MyEventDidChange != null)
            {
                MyEventDidChange(change);
            }
        }
        #endregion
        internal delegate void EventDidChange(NSTextView textInputView);
        /// <summary>
        /// This is a plain delegate field rather than an event, so assigning it replaces any
        /// earlier handler, and null means nothing listens.
        /// </summary>
        internal EventDidChange MyEventDidChange;
    }
}
