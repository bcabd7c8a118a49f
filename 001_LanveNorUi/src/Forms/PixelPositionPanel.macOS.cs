/*
 * Declares a palette panel subclass for macOS that holds a setting provider, two child views and a
 * picture box reference. The picture box reference arrives through a write-only property.
 * PositionAndColor accepts a point and a color without acting on them, and the constructor,
 * Initialize, AwakeFromNib and Dispose have empty bodies.
 */
using System;
using Foundation;
using AppKit;
using Microsoft.Maui.Graphics;
using LanveNor.Ui.Guide;
using LanveNor.Ui.Provider;
using LanveNor.Ui.Control;

namespace LanveNor.Ui.Forms
{
    public class PixelPositionPanel : CtmPalettePanel
    {
        #region MemberData
        private SettingProvider m_settingProvider;

        //=== Controls
        private CtmView m_PosDispView;
        private CtmView m_RgbDispView;
        #endregion
        #region Properties
        /// <summary>
        /// The panel holds this picture box only by reference: it neither creates nor disposes it.
        /// </summary>
        private CtmPictureBox m_PictureBox;
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public CtmPictureBox PictureBoxController { set { m_PictureBox = value; } }
        #endregion

        #region Constructor/Destructor

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public PixelPositionPanel()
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
        /// <summary>
        /// Point and Color here resolve to the Microsoft.Maui.Graphics types brought in by the
        /// using directives, not to AppKit or CoreGraphics types.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void PositionAndColor(Point ptNoFlip, Color rgb)
        {
        }
        #endregion
    }
}
