/*
 * Defines a palette panel subclass for macOS that holds two Skia images, two child views, three
 * Skia colors and three references that callers inject through write-only properties. Dispose
 * holds the only logic: when disposing is true it releases both images, then it always passes
 * control to the base class. The constructor, Initialize and AwakeFromNib do nothing beyond what
 * the base class does.
 */
using Foundation;
using AppKit;
using Microsoft.Maui.Graphics;
using SkiaSharp;
using LanveNor.Ui.Event;
using LanveNor.Ui.Guide;
using LanveNor.Ui.Provider;
using LanveNor.Ui.Session;
using LanveNor.Ui.Control;
using Common.Cmn;
using LanveNor.Ui.Const;

namespace LanveNor.Ui.Forms
{
    public class DispGuideNaviPanel : CtmPalettePanel
    {
        #region MemberData

        /// <summary>
        /// The panel owns this image: Dispose releases whatever the field holds at that moment, so
        /// an image assigned here must not also be disposed elsewhere.
        /// </summary>
        SKImage m_pScrThumnail;
        SKImage orgPanelImage;

        //=== Controls
        private CtmView m_NaviCtrlView;
        private CtmView m_NaviDispView;
        SKColor m_clrPanelBkGnd;
        SKColor m_clrBkGnd;
        SKColor m_clrBkFrame;
        #endregion

        #region Constructor/Destructor

        /// <summary>
        /// The NoInlining attribute on each member makes the JIT keep the method as a separate call
        /// instead of folding its body into callers.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public DispGuideNaviPanel()
        {
        }

        #endregion

        #region Properties

        /// <summary>
        /// Callers can only set this value because PictureBoxController has no getter, so only code
        /// inside the class can read it back.
        /// </summary>
        private CtmPictureBox m_PictureBox;
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public CtmPictureBox PictureBoxController { set { m_PictureBox = value; } }

        private GuideParamBase m_guideParamBase;
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public GuideParamBase GuideParam { set { m_guideParamBase = value; } }

        private bool m_bInitRcDisp;
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool bInitRcDisp { set { m_bInitRcDisp = value; } }
        #endregion
        #region Main function
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void Initialize()
        {
        }
        #endregion
        #region AwakeFromNib
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override void AwakeFromNib()
        {
        }
        #endregion
        #region Dispose

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected override void Dispose(bool disposing)
        {
            // The Skia images are released only on an explicit Dispose. When disposing is false,
            // as on a finalizer path, the fields are left alone because they may already be
            // finalized.
            if (disposing)
            {
                m_pScrThumnail?.Dispose();
                // Setting the field to null after disposal means a second Dispose call skips it
                // through the null-conditional operator.
                m_pScrThumnail = null;
                orgPanelImage?.Dispose();
                orgPanelImage = null;
            }
            // The base class runs after the images are released, on both the disposing and the
            // finalizer paths.
            base.Dispose(disposing);
        }
        #endregion
    }
}
