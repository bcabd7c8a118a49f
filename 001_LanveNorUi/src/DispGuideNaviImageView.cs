/*
 * Draws a guide image with outlines marking a display area, and carries data about dragging that
 * area. The drawable keeps its state in public fields that its owner sets, and Draw only reads
 * them: the image fills the image rectangle, then the display rectangle is outlined dashed black
 * while dragging, or solid red when the process-mode flag is set. The event args hold a drag's old
 * and new points with both rectangles.
 */
namespace LanveNor.Ui {

    public class DispRectDraggedEventArgs {
        public Point OldPoint { get; private set; }
        public Point NewPoint { get; private set; }
        public Rect ImageRect { get; private set; }
        public Rect DispRect { get; private set; }

        public DispRectDraggedEventArgs(
            Point oldPoint, Point newPoint, Rect imageRect, Rect dispRect) {
            this.OldPoint = oldPoint;
            this.NewPoint = newPoint;
            this.ImageRect = imageRect;
            this.DispRect = dispRect;
        }
    }

    internal class DispGuideNaviImageViewDrawable : IDrawable {
        /// <summary>
        /// Target rectangle in canvas coordinates; the image is drawn stretched to its width and
        /// height.
        /// </summary>
        public Rect m_rcImage;
        public Rect m_rcDisp;
        public Rect m_rcLoupeLock;
        public bool m_bDragging;
        public bool ProcessModeEqual = false;

        private IImage _image;
        public IImage? Image {
            get { return _image; }
            set {
                // The drawable owns the image: the old one is disposed when replaced, so callers
                // must not use it after assigning a new one.
                _image?.Dispose();
                _image = value;
            }
        }
        public void Draw(ICanvas canvas, RectF dirtyRect) {
            if (Image != null)
                canvas.DrawImage(Image, m_rcImage.X, m_rcImage.Y, m_rcImage.Width, m_rcImage.Height);
            // ドラッグ中はキャプチャエリアをブラックで表示
            if (m_bDragging) {
                Color strokeColor = Colors.Black;
                float[] pattern = { 2, 2 }; // 点線パターン (2px線、2px間隔)
                canvas.StrokeDashOffset = 0;
                canvas.StrokeDashPattern = pattern;
                canvas.StrokeColor = strokeColor;
                canvas.DrawRectangle(m_rcDisp.X, m_rcDisp.Y, m_rcDisp.Width, m_rcDisp.Height);
                strokeColor = null;
            }
            else if (this.ProcessModeEqual) {
                // レジストレとカラーが同じのとき キャプチャエリアを赤で表示
                Color strokeColor = Colors.Red;
                canvas.StrokeColor = strokeColor;
                canvas.DrawRectangle(m_rcDisp.X, m_rcDisp.Y, m_rcDisp.Width, m_rcDisp.Height);
                strokeColor = null;
            }

            // An empty rectangle hides the loupe lock, and it is drawn only with the process-mode
            // flag, whether or not a drag is in progress.
            if (!m_rcLoupeLock.IsEmpty && this.ProcessModeEqual) {
                Color strokeColor = Colors.Blue;
                canvas.StrokeColor = strokeColor;
                canvas.DrawRectangle(
                    m_rcLoupeLock.X,
                    m_rcLoupeLock.Y,
                    m_rcLoupeLock.Width,
                    m_rcLoupeLock.Height
                );
                strokeColor = null;
            }
        }
    }
}
