/*
 * Makes a drop-down list that shows its palette-style button image and background. Both overrides
 * pass the call on to the palette getters inherited from CtmDropDownlist. Both constructors run
 * Initialize, which is empty.
 */
using System;
using Foundation;
using AppKit;
using CoreGraphics;
using LanveNor.Common;
using LanveNor.Common.FileInfo;
using LanveNor.Manager.ImageProcessingManager;
using LanveNor.Ui.Entity;
using LanveNor.Ui.Utilities;

namespace LanveNor.Ui.Control
{
    [Register("CtmDropDownlistPalette")]
    public class CtmDropDownlistPalette : CtmDropDownlist
    {
        /// <summary>
        /// 从生成器进行编译后的吊舱的构造函数
        /// </summary>
        /// <param name="handle">Handle.</param>
        public CtmDropDownlistPalette(IntPtr handle) : base(handle)
        {
            Initialize();
        }

        /// <summary>
        /// 从生成器进行编译后的吊舱的构造函数
        /// </summary>
        /// <param name="coder">Coder.</param>
        [Export("initWithCoder:")]
        public CtmDropDownlistPalette(NSCoder coder) : base(coder)
        {
            Initialize();
        }

        /// <summary>
        /// 加载并初始化这个类的附加东西
        /// </summary>
        private void Initialize()
        {

        }

        /// <summary>
        /// Returns whatever getBtnImagePalette gives, so callers that ask for the button image get
        /// the palette variant.
        /// </summary>
        public override NSImage getBtnImage()
        {
            return getBtnImagePalette();
        }

        /// <summary>
        /// Returns the path from getBkImagePathPalette in place of the default background path.
        /// </summary>
        public override string getBkImagePath()
        {
            return getBkImagePathPalette();
        }
    }
}
