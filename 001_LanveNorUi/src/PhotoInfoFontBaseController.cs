/*
 * A base for dialogs that pick a print font and colour through AppKit's shared font and colour
 * panels. InitaliseFont makes this controller the delegate of the shared colour panel and font
 * manager, and ClickFontButton opens the font panel preset to PrintFont. On OK, changeColor runs
 * before the panels are closed, so a subclass can still read them. Cancel closes the panels
 * without calling it, and Dispose detaches this controller from the shared objects.
 */
using System;
using System.Drawing;

using Foundation;
using AppKit;
using CoreGraphics;

using LanveNor.Common;
using LanveNor.Ui.Control;
using LanveNor.Ui.Forms;
using LanveNor.SDK;
using LanveNor.Ui.Common;

namespace LanveNor.Ui
{
    public class PhotoInfoFontBaseController : CtmDialogController
    {
        #region Constructors

        // Called when created from unmanaged code
        public PhotoInfoFontBaseController(IntPtr handle) : base(handle)
        {
            Initialize();
        }
        
        // Called when created directly from a XIB file
        [Export("initWithCoder:")]
        public PhotoInfoFontBaseController(NSCoder coder) : base(coder)
        {
            Initialize();
        }
        
        // Call to load from the XIB/NIB file
        public PhotoInfoFontBaseController(string xib) : base(xib)
        {
            Initialize();
        }
        
        // Shared initialization code
        void Initialize()
        {
        }
        #endregion

        #region override methods
        protected override void Dispose(bool disposing)
        {
            // Detaches the shared colour panel from this controller so it stops sending messages
            // to a disposed object; m_colorPanal is only set after InitaliseFont, so it is
            // skipped when that call never ran.
            if (m_colorPanal != null)
            {
                m_colorPanal.WeakDelegate = null;
            }
            // The font manager is shared by the whole application, so its delegate is cleared only
            // while it still points at this controller, and a dialog that has since taken it over
            // keeps it.
            if (NSFontManager.SharedFontManager.WeakDelegate == this)
            {
                NSFontManager.SharedFontManager.WeakDelegate = null;
            }
            base.Dispose(disposing);
        }
        #endregion

        NSColorPanel m_colorPanal;
        NSFontPanel m_fontPanel;
        private const int FONTSIZE_FIX = 10;
        protected NSColorPanel nsColorPanal { get { return m_colorPanal; } }
        protected NSFontPanel nsFontPanal { get { return m_fontPanel; } }
        /// <summary>
        /// The print font defaults to Verdana at FONTSIZE_FIX (10) points until a caller assigns
        /// another.
        /// </summary>
        private NSFont m_PrintFont = NSFont.FromFontName("Verdana", FONTSIZE_FIX);
        public NSFont PrintFont { get { return m_PrintFont; } set { m_PrintFont = value; } }
        public NSColor AttributeColor { get; set; }
        public bool AttrIsBold { get; set; }
        public bool AttrIsItaric { get; set; }
        public int AttrStrokeOut { get; set; }
        public int AttrUnderLinePtn { get; set; }

        public void InitaliseFont(NSColor color)
        {
            m_colorPanal = NSColorPanel.SharedColorPanel;
            m_colorPanal.Color = color;
            m_colorPanal.Color = AttributeColor;
            m_colorPanal.WeakDelegate = this;
            NSFontManager.SharedFontManager.WeakDelegate = this;
        }
        public void ClickFontButton()
        {
            // A font panel opened earlier by this controller is closed first, so the shared panel
            // reopens showing the current font.
            if (m_fontPanel != null)
            {
                NSFontPanel.SharedFontPanel.Close();
            }

            m_fontPanel = NSFontPanel.SharedFontPanel;
            if (m_PrintFont != null)
            {
                // false marks the preset as a single font rather than a mixed selection.
                m_fontPanel.SetPanelFont(m_PrintFont, false);
            }

            NSFontManager.SharedFontManager.ModifyFontViaPanel(this);
            NSFontManager.SharedFontManager.OrderFrontFontPanel(m_fontPanel);
        }

        private void terminate()
        {
            // The panels are closed only when ClickFontButton has set m_fontPanel, so a dialog
            // that never opened the font panel leaves both panels as they are.
            if (m_fontPanel != null)
            {
                m_fontPanel.Close();
                m_fontPanel = null;       
                m_colorPanal.Close();
                m_fontPanel = null;        
            }
        }

        protected virtual void changeColor(NSObject sender) { return; }
        public override void dialogOk(object sender, EventArgs e)
        {
            changeColor(this);
            terminate();
            base.dialogOk(sender, e);
        }

        public override void dialogCancel(object sender, EventArgs e)
        {
            terminate();
            base.dialogCancel(sender, e);
        }

    }
}
