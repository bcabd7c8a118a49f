/*
 * A print page that lays out header or footer text for every page and answers page-range and
 * per-page rectangle queries. The view's bounds hold all pages stacked vertically, and page 1 sits
 * at the largest Y. InitalizePrintHeaderFooter needs AllPageCount, PrintOnePageHeight and
 * Fact4DailogPreview set before it is called, because it scales sizes by the preview factor and
 * adds one text view per page. RectForPage instead divides the bounds height evenly by
 * AllPageCount. RemoveFromSuperview disposes the added text views along with detaching the page.
 */
using System;
using System.Runtime.InteropServices;
using UIKit;
using Foundation;
using CoreGraphics;
using LanveNor.Ui.Control;

namespace LanveNor.Ui
{
    /// <summary>
    /// 综合打印用页， 大小、位置没关系， 上层NSView负责处理裁剪范围
    /// </summary>
    public class CtmNSViewPrintAll : UIView
    {
        public UIColor OwnFrameColor
        {
            get
            {
                return _ownFrameColor;
            }
            set
            {
                _ownFrameColor = value;
            }
        }
        private UIColor _ownFrameColor = UIColor.White;
        /// <summary>
        /// 全部页数
        /// </summary>
        public int AllPageCount { get; set; }
        /// <summary>
        /// 打印机一页所有高度， 用于打印时计算偏移  等于一页额外点， 单位： point
        /// </summary>
        public float PrintOnePageHeight { get; set; }
        public NSPaperOrientation PrintOrientation { get; set; }
        //这个主要是用于预览时，缩小比例，以及最终显示效果才会展示用
        public double Fact4DailogPreview { get; set; }
        // 当前显示真实尺寸
        private CGRect _onePageCurrentRect { get; set; }
        private CGRect _onePageAllImageRect { get; set; }

        // 页眉页脚尺寸
        private CGRect _headerFooterRect { get; set; }
        public CtmNSViewPrintAll()
            : base(new CGRect(0, 0, 470, 296))
        {
            BackgroundColor = UIColor.White;
        }
        protected override void Dispose(bool disposing)
        {
            _ownFrameColor = null;
            base.Dispose(disposing);
        }
        /// <summary>
        /// Each subview is removed and disposed before the view itself is detached, so the per-page
        /// text views created below do not outlive the page.
        /// </summary>
        public override void RemoveFromSuperview()
        {
            if (null != this.Subviews)
            {
                foreach (var subView in Subviews)
                {
                    subView.RemoveFromSuperview();
                    subView.Dispose();
                }
            }
            base.RemoveFromSuperview();
        }
        //view操作为了方便X Y坐标都是正对于左上角坐标来说的,但是内部我重载了图像自带的方法---在里面直接修改了X Y的值
        public void SetFrameOrigin(CGPoint pos)
        {
            NSUtility.SetFrameOrigin(this, pos);
        }
        public void SetFrameSize(CGSize size)
        {
            NSUtility.SetFrameSize(this, size);
        }
        public void SetBoundsOrigin(CGPoint pos)
        {
            NSUtility.SetBoundsOrigin(this, pos);
        }
        public void SetBoundsSize(CGSize size)
        {
            NSUtility.SetBoundsSize(this, size);
        }
        /// <summary>
        /// 创建打印用头尾
        /// </summary>
        public void InitalizePrintHeaderFooter(PrintDialogHeadFoot printDialogHeadFoot, PrintDialogHeadFootOutSize printDialogHeadFootOutSize
            , CGRect onePageCurrentRect, CGRect onePageAllImageRect)
        {
            // A missing argument, an empty message, or a draw rectangle without positive width and
            // height is rejected with an exception.
            if ((null == printDialogHeadFoot)
                || (null == printDialogHeadFootOutSize)
                || String.IsNullOrEmpty(printDialogHeadFoot.Message)
                || (printDialogHeadFootOutSize.MessageDrawRect.Width <= 0)
                || (printDialogHeadFootOutSize.MessageDrawRect.Height <= 0)
                )
            {
                throw new InvalidProgramException("[[CtmNSViewEach:InitalizePrintHeaderFooter] parameter error");
            }
            string stringValue = printDialogHeadFoot.Message;
            // The draw rectangle and the measured message size are both scaled by the preview
            // factor, so they are compared in the same units.
            CGRect drawRect = new CGRect(printDialogHeadFootOutSize.MessageDrawRect.X * Fact4DailogPreview, printDialogHeadFootOutSize.MessageDrawRect.Y * Fact4DailogPreview, printDialogHeadFootOutSize.MessageDrawRect.Width * Fact4DailogPreview, printDialogHeadFootOutSize.MessageDrawRect.Height * Fact4DailogPreview);
            CGSize messageSize = new CGSize(printDialogHeadFootOutSize.MessageSize.Width * Fact4DailogPreview, printDialogHeadFootOutSize.MessageSize.Height * Fact4DailogPreview);
            //重新计算绘制用字符串
            if (messageSize.Width > drawRect.Width)
            {
                // Truncates by the ratio of available width to measured width. Example: 40
                // characters measured 200 wide in a 150-wide rectangle keep 40 × 0.75 = 30
                // characters.
                int num = (int)(stringValue.Length * (drawRect.Width / messageSize.Width));
                stringValue = stringValue.Substring(0, num);
            }
            // Starts one page beyond the last offset so that the decrement at the top of each pass
            // gives page i an offset of (AllPageCount - i) × PrintOnePageHeight. Example: 3 pages
            // of 800 with Y 20 give 1620, 820 and 20 for pages 1, 2 and 3.
            drawRect.Y += AllPageCount * PrintOnePageHeight;
            for (int i = 1; i <= AllPageCount; ++i)
            {
                drawRect.Y -= PrintOnePageHeight;
                // Flips Y to count from the bottom. This is applied to a copy, so the running
                // page offset in drawRect stays unflipped for the next pass.
                CGRect pageRect = drawRect;
                pageRect.Y = Bounds.Height - (drawRect.Y + drawRect.Height);//X坐标不变，需进行垂直倒向坐标变换
                NSText textField = new NSText(pageRect);
                // Upper and lower positions share the same horizontal alignment, and the vertical
                // placement comes only from MessageDrawRect. Any other position value throws.
                switch (printDialogHeadFoot.PrintPositionHeadFoot)
                {
                    case Ui.Forms.PrintDefine.HeaderFooterPosition.UpperLeft: textField.AlignLeft(this); break;
                    case Ui.Forms.PrintDefine.HeaderFooterPosition.UpperCenter: textField.AlignCenter(this); break;
                    case Ui.Forms.PrintDefine.HeaderFooterPosition.UpperRight: textField.AlignRight(this); break;
                    case Ui.Forms.PrintDefine.HeaderFooterPosition.LowerLeft: textField.AlignLeft(this); break;
                    case Ui.Forms.PrintDefine.HeaderFooterPosition.LowerCenter: textField.AlignCenter(this); break;
                    case Ui.Forms.PrintDefine.HeaderFooterPosition.LowerRight: textField.AlignRight(this); break;
                    default: throw new InvalidProgramException("[[CtmNSViewEach:InitalizePrintHeaderFooter] no case");
                }
                NSRange strNsRang = new NSRange(0, stringValue.Length);
                textField.TextColor = printDialogHeadFoot.AttributeColor;
                textField.Text = stringValue;
                // The point size is scaled by the preview factor to match the scaled rectangle.
                textField.Font = UIFont.FromName(printDialogHeadFoot.CharFont.Name
                    , printDialogHeadFoot.CharFont.PointSize * (NFloat)Fact4DailogPreview);
                this.AddSubview(textField);
            }
        }

        #region NSView(Printer)

        /// <summary>
        /// Reports pages 1 through AllPageCount.
        /// </summary>
        public bool KnowsPageRange(ref NSRange aRange)
        {
            var frame = this.Bounds;
            aRange.Location = 1;
            aRange.Length = AllPageCount;
            return true;
        }
        /// <summary>
        /// Page 1 starts highest, in line with the header and footer placement. Example: a bounds
        /// height of 2400, 3 pages and a bounds origin of 0 give 800-high pages at Y 1600, 800 and
        /// 0 for pages 1, 2 and 3.
        /// </summary>
        public CGRect RectForPage(nint pageNumber)
        {
            CGRect frame = this.Bounds;
            var onePrintHeight = calclatePrinterHeight();
            //左下角向右上角打印
            //注意： bounds应该是从右上角向右下角计算坐标（即X、Y按照图像的方向计算）， 但是frame从左下角向右上角计算X、Y坐标， bounds没好用（至少打印区域不对）
            float originYInBounds = (float)(Bounds.Y) + (AllPageCount - pageNumber) * onePrintHeight;
            return new CGRect(Bounds.X, originYInBounds, Bounds.Width, onePrintHeight);
        }
        /// <summary>
        /// Splits the whole bounds height evenly by AllPageCount, so the result depends on that
        /// count being set first.
        /// </summary>
        public float calclatePrinterHeight()
        {
            return (float)(this.Bounds.Height / AllPageCount);
        }
        #endregion
    }
}
