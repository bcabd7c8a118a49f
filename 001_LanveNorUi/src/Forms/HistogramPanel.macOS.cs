/*
 * Declares this platform's part of a partial palette panel subclass that holds a Skia image, a
 * toggle menu, two child views and an injected guide parameter object. Callers can only write to
 * its public surface: the image and parameter setters store the reference they are given, and
 * LoupeLockActive accepts a value and discards it. The two action methods take a handler with a
 * flag and a warning flag but have no statements.
 */
using System;
using Foundation;
using AppKit;
using Microsoft.Maui.Graphics;
using SkiaSharp;
using LanveNor.Ui.Guide;
using LanveNor.Ui.Control;


namespace LanveNor.Ui.Forms
{
    public partial class HistogramPanel : CtmPalettePanel
    {
        #region MemberData
        /// <summary>
        /// Stored exactly as passed. The setter neither copies the image nor disposes an image that
        /// was stored earlier.
        /// </summary>
        private SKImage m_orgPanelImage;
        public SKImage orgPanelImage { set { m_orgPanelImage = value; } }

        //=== Control
        private ToggleSelectMenuFullColor m_FullColorMenu;
        private CtmView m_HistgramView;
        private CtmView m_WarningCheckBox;
        #endregion
        #region Properties
        private GuideParamBase m_guideParamBase;
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public GuideParamBase GuideParam { set { m_guideParamBase = value; } }
        /// <summary>
        /// The setter is empty, so any assignment to LoupeLockActive on this panel is accepted and
        /// dropped, and the base class's version of the setter never runs.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override bool LoupeLockActive { set { } }
        #endregion
        #region Constructor/Destructor

        /// <summary>
        /// Parameterless construction creates none of the member controls, so they stay null until
        /// other code assigns them.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public HistogramPanel()
        {
        }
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
        }
        #endregion
        #region Action
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void SetHandleHistgramView(EventHandler handler, bool bPlusEqual)
        {
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void updateWangningCheckBox(bool bWarning)
        {
        }
        #endregion
    }
}
