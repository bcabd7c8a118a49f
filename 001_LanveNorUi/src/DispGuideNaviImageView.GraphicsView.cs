/*
 * Draws a navigation thumbnail inside a 216×216 box and lets the user drag the rectangle that
 * marks the displayed region. All geometry lives in the attached DispGuideNaviImageViewDrawable.
 * There, m_rcImage is the image fitted into the box, m_rcDisp is the displayed region and
 * m_rcLoupeLock is the loupe area, and the Update methods map each of these from source-image
 * coordinates. A touch start records whether the press landed inside m_rcDisp. Drag events then
 * raise DispRectDragged with the press point, the current point, the image rectangle and the
 * display rectangle at press time. A touch end clears the dragging flag and redraws.
 */
using System;
using Microsoft.Maui.Graphics;
using Microsoft.Maui.Graphics.Platform;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Embedding;

namespace LanveNor.Ui
{
	/// <summary>
	/// DispGuideNaviIamgeView.cs
	/// </summary>
	internal class DispGuideNaviImageView : GraphicsView
    {
        private Microsoft.Maui.Graphics.Point m_ptOld;      // Last known Mouse positoin
        private Rect m_rcOld;
        private bool m_bInitRcDisp = false;
        private bool m_bDragFromFrame = false;

        /// <summary>
        /// Raised only while ProcessModeEqual is true and the drag began inside the display
        /// rectangle.
        /// </summary>
        internal event DispRectDraggedEventHandler DispRectDragged;

        /// <summary>
        ///  Set in-processing to true. 
        /// </summary>
        public bool ProcessModeEqual
        {
            private get { return ((DispGuideNaviImageViewDrawable)Drawable).ProcessModeEqual; }
            set { ((DispGuideNaviImageViewDrawable)Drawable).ProcessModeEqual = value; }
        }

        public IImage Image
        {
            get { return ((DispGuideNaviImageViewDrawable)Drawable).Image; }
            set { ((DispGuideNaviImageViewDrawable)Drawable).Image = value; Invalidate(); }
        }

        /// <summary>
        /// DispGuideNaviImageView Constructor
        /// </summary>
        public DispGuideNaviImageView()
        {
            Initialize();
        }

        /// <summary>
        /// DispGuideNaviImageView Initialization
        /// </summary>
        private void Initialize()
        {
            // Drawable must be assigned first, because every property and method below casts it to
            // DispGuideNaviImageViewDrawable.
            Drawable = new DispGuideNaviImageViewDrawable();

            ((DispGuideNaviImageViewDrawable)Drawable).m_rcImage = Rect.Zero;
            ((DispGuideNaviImageViewDrawable)Drawable).m_rcDisp = Rect.Zero;
            ((DispGuideNaviImageViewDrawable)Drawable).m_rcLoupeLock = Rect.Zero;
            ((DispGuideNaviImageViewDrawable)Drawable).ProcessModeEqual = false;
            //AddEvents添加滑鼠事件
            this.StartInteraction += MouseDown;
            this.DragInteraction += MouseDragged;
            this.EndInteraction += MouseUp;

            this.BackgroundColor = Colors.Transparent;
        }

        public bool IsFlipped
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Dispose
        /// </summary>
        /// <param name="disposing">Disposing</param>
        protected void Dispose(Boolean disposing)
        {
        }

        //保持横纵比绘图
        private Rect ProportionallyFrame(Size size)
        {
            // Fits size into the 216×216 box while keeping its aspect ratio, and centers it.
            // Example: 432×216 gives a factor of min(0.5, 1) = 0.5, a 216×108 rectangle, X 0 and Y
            // (216 - 108) / 2 = 54.
            Rect resizeImg;
            resizeImg = new Rect();
            Size boundsImg = new Size(216, 216);
            //计算用于显示缩放的剪裁图像的比例
            float factor = Math.Min((float)boundsImg.Width / (float)size.Width, (float)boundsImg.Height / (float)size.Height);
            //计算使缩放的剪裁图像居中排列的显示位置
            float x = 0;
            if (boundsImg.Width > size.Width * factor)
            {
                x = ((float)boundsImg.Width - (float)size.Width * factor) / 2f;
            }
            float y = 0;
            if (boundsImg.Height > size.Height * factor)
            {
                y = ((float)boundsImg.Height - (float)size.Height * factor) / 2f;
            }
            // 缩时的尺寸是图像尺寸乘以比率。
            resizeImg.Width = factor * size.Width;
            resizeImg.Height = factor * size.Height;
            resizeImg.X = x;
            resizeImg.Y = y;
            return resizeImg;
        }
        public bool bInitRcDisp
        {
            set
            {
                m_bInitRcDisp = value;
            }
        }
        /// <summary>
        ///根据图像大小更新m_rcImage.
        /// </summary>
        /// <param name="size">原图像大小</param>
        public void SetRcImageSize(Size size)
        {
            ((DispGuideNaviImageViewDrawable)Drawable).m_rcImage = ProportionallyFrame(size);
            // When bInitRcDisp has been set, the display rectangle is reset to the whole fitted
            // image once and the flag is cleared, so later calls keep the current rectangle.
            if (m_bInitRcDisp)
            {
                ((DispGuideNaviImageViewDrawable)Drawable).m_rcDisp = ((DispGuideNaviImageViewDrawable)Drawable).m_rcImage;
                m_bInitRcDisp = false;
            }
        }
        /// <summary>
        /// 根据显示区域更新m_rcDisp,如果对面不更新，则不进行更新
        /// </summary>
        /// <param name="size">原图像大小</param>
        /// <param name="rcDisp">显示区域</param>
        /// <param name="pixel">当前显示的图像区域大小</param>
        public void UpdateDisplay(Size size, Rect rcDisp, Size pixel)
        {
            Rect rcImage = ((DispGuideNaviImageViewDrawable)Drawable).m_rcImage;
            Rect rcDispNew = ((DispGuideNaviImageViewDrawable)Drawable).m_rcDisp;

            // Compares the aspect ratio of the current pixel size with that of the fitted image,
            // both rounded to two decimals. If they differ by more than 0.021, the method returns
            // with nothing changed and no redraw.
            double dbImge = Math.Round((pixel.Width / pixel.Height), 2, MidpointRounding.AwayFromZero);
            double dbDisp = Math.Round((rcImage.Width / rcImage.Height), 2, MidpointRounding.AwayFromZero);
            if (0.021 >= Math.Abs(dbImge - dbDisp))
            {
                rcDispNew = ProportionallyFrame(size);
            }
            else
            {
                return;
            }

            // These factors scale source pixels to thumbnail points. Origins are offset only when
            // they are positive, and width or height is replaced only when the region is smaller
            // than the source; otherwise the fitted size stays. Example: a 432×216 source fitted
            // to 216×108 at Y 54 turns the region (100, 50, 200, 100) into (50, 79, 100, 50).
            float factorX = (float)rcImage.Width / (float)size.Width;
            float factorY = (float)rcImage.Height / (float)size.Height;
            if (0 < rcDisp.X)
            {
                rcDispNew.X = rcDispNew.X + rcDisp.X * factorX;
            }
            if (0 < rcDisp.Y)
            {
                rcDispNew.Y = rcDispNew.Y + rcDisp.Y * factorY;
            }
            if (rcDisp.Width < size.Width)
            {
                rcDispNew.Width = rcDisp.Width * factorX;
            }
            if (rcDisp.Height < size.Height)
            {
                rcDispNew.Height = rcDisp.Height * factorY;
            }
            ((DispGuideNaviImageViewDrawable)Drawable).m_rcDisp = rcDispNew;

            //Start Draw
            Invalidate();
        }
        /// <summary>
        /// 根据rcOpen更新m_rcLoupeLock
        /// </summary>
        /// <param name="orgSize">imgViewRawImgae的原图像大小</param>
        /// <param name="rcLoupe">rcOpen</param>
        public void UpdateLoupeLockRc(Size orgSize, Rect rcLoupe)
        {
            Rect rcLoupeLock = ((DispGuideNaviImageViewDrawable)Drawable).m_rcLoupeLock;

            // Unlike UpdateDisplay, a single common factor scales all four values, and the size is
            // always replaced.
            rcLoupeLock = ProportionallyFrame(orgSize);
            float min = Math.Min((float)rcLoupeLock.Width / (float)orgSize.Width, (float)rcLoupeLock.Height / (float)orgSize.Height);
            rcLoupeLock.X = rcLoupeLock.X + rcLoupe.X * min;
            rcLoupeLock.Y = rcLoupeLock.Y + rcLoupe.Y * min;
            rcLoupeLock.Width = rcLoupe.Width * min;
            rcLoupeLock.Height = rcLoupe.Height * min;
            ((DispGuideNaviImageViewDrawable)Drawable).m_rcLoupeLock = rcLoupeLock;

            //Start Draw
            Invalidate();
        }
        public void MouseDown(Object sender, Microsoft.Maui.Controls.TouchEventArgs evt)
        {
            Microsoft.Maui.Graphics.Point point = evt.Touches[0];
            // m_ptOld and m_rcOld are refreshed only for presses inside the rectangle. A press
            // outside leaves them as they were, but m_bDragFromFrame then blocks dragging.
            m_bDragFromFrame = ((DispGuideNaviImageViewDrawable)Drawable).m_rcDisp.Contains(point);
            if (!((DispGuideNaviImageViewDrawable)Drawable).m_rcDisp.Contains(point))
            {
                return;
            }
            m_ptOld = point;
            m_rcOld = ((DispGuideNaviImageViewDrawable)Drawable).m_rcDisp;
        }
        public void MouseUp(Object sender, Microsoft.Maui.Controls.TouchEventArgs evt)
        {
            ((DispGuideNaviImageViewDrawable)Drawable).m_bDragging = false;

            //Start Draw
            Invalidate();
        }
        public void MouseDragged(Object sender, Microsoft.Maui.Controls.TouchEventArgs evt)
        {
            Microsoft.Maui.Graphics.Point point = evt.Touches[0];
            if (!ProcessModeEqual || !m_bDragFromFrame)
            {
                return;
            }
            ((DispGuideNaviImageViewDrawable)Drawable).m_bDragging = true;
            if (DispRectDragged != null)
            {
                // Nothing is raised when the finger is back at the press point or when the display
                // rectangle equals the whole image. That case is logged instead, and only when a
                // handler is attached.
                if (m_ptOld != point && (((DispGuideNaviImageViewDrawable)Drawable).m_rcImage != ((DispGuideNaviImageViewDrawable)Drawable).m_rcDisp))
                {
                    DispRectDragged(this, new DispRectDraggedEventArgs(m_ptOld, point,
                                        ((DispGuideNaviImageViewDrawable)Drawable).m_rcImage, m_rcOld));
                }
                else
                {
                    LanveNor.Common.LanveNorUtility.Log("DispRectDragged isn't fired. m_ptOld=" + m_ptOld.ToString() +
                                ", ptNew=" + point.ToString() + ", m_rcImage=" + ((DispGuideNaviImageViewDrawable)Drawable).m_rcImage.ToString() +
                                ", m_rcDisp=" + ((DispGuideNaviImageViewDrawable)Drawable).m_rcDisp.ToString(), false);
                }
            }
        }
    }
}
