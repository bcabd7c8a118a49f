/*
 * Lays out and draws pages of photos, either for a printer or for an on-screen preview, from the
 * PrintPageEventArgs of page-print events. For each page, setDrawArea fixes the drawing rectangle
 * and drawHeaderFooterText places the header or footer. createPieceFrameList then splits the area
 * into frames, drawPieceFrame outlines them, and drawImage fills each frame with an image and its
 * information text. The steps pass their results through m_PrintParam (draw area, header/footer
 * rectangle, frame list, pen width), so each step reads what an earlier one stored. For a preview,
 * images become draggable picture boxes on the dialog; for a printer, those boxes' offsets choose
 * the region of each image to print.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.Windows.Forms;
using LanveNor.Ui.UiParts;
using LanveNor.Ui.Forms;

namespace LanveNor.Common.Print
{
    /// <summary>
    /// Holds one target's print settings and the preview boxes for its pages. Call initialize
    /// before laying out pages and end after printing; end disposes the fonts only when the target
    /// is the printer.
    /// </summary>
    public class OutputImageCreate
    {
        /// <summary>印刷オプション</summary>
        public PrintParam m_PrintParam;

        /// <summary>印刷プレビューダイアログ</summary>
        private PrintReviewDialog m_PrintReviewDlg;

        /// <summary>
        /// Draggable preview boxes, in the order setDraggablePictBox created them, one per drawn
        /// frame. On the printer path drawImageInPiece looks a box up by frame index and turns its
        /// ClientRectangle position, minus the stored crop location, into the source offset within
        /// the image.
        /// </summary>
        public List<CtmDraggablePictBox> m_listDraggablePictBox;

        /// <summary>
        /// Fixed width of the preview client area that gePrintPaperAndClientSize uses as the
        /// reference size; it is swapped with the height for landscape paper.
        /// </summary>
        private const int CONTRL_CLIENT_SIZE_W = 247;

        /// <summary>
        /// Fixed height that pairs with CONTRL_CLIENT_SIZE_W and is used the same way, including
        /// the landscape swap.
        /// </summary>
        private const int CONTRL_CLIENT_SIZE_H = 356;

        #region 公開メソッド

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="target">印刷先ターゲット</param>
        /// <param name="dlg">プリントダイアログ画面クラス</param>
        public OutputImageCreate(Target target, PrintReviewDialog dlg)
        {
            // Settings are built for the given target; the Target value later decides whether
            // pages go to paper or into preview boxes.
            m_PrintParam = new PrintParam(target);
            // The dialog supplies the page-to-image mapping (getOnePageImageInfoAll), the
            // isPictCopy flag and the PrintPreviewControl whose geometry converts page coordinates
            // into preview pixels.
            m_PrintReviewDlg = dlg;
            // Starts empty; setDraggablePictBox appends to it and copyParameter can replace it
            // with a caller's list.
            m_listDraggablePictBox = new List<CtmDraggablePictBox>();
        }

        /// <summary>
        /// 初期化
        /// </summary>
        public bool initialize()
        {
            // Empties the frame list so that the next createPieceFrameList starts from nothing.
            m_PrintParam.m_listPiece.Clear();
            // A fresh list replaces any earlier crop locations. On the printer path
            // drawImageInPiece indexes this list by the image's position over all pages, so by
            // then it must hold an entry for every such position.
            m_PrintParam.AutoCropTargetPieceList = new List<Point>();
            return true;
        }

        /// <summary>
        /// 終了処理
        /// </summary>
        public bool end()
        {
            // Fonts are disposed only for the printer target; for any other target they are left
            // alone.
            if (Target.Printer == m_PrintParam.Target)
            {
                // A null font means none was set, so there is nothing to dispose; the same check
                // guards the header/footer font below.
                if (m_PrintParam.InfoPrintFont != null)
                {
                    m_PrintParam.InfoPrintFont.Dispose();
                }
                if (m_PrintParam.HeaderFooterFont != null)
                {
                    m_PrintParam.HeaderFooterFont.Dispose();
                }
            }
            return true;
        }

        /// <summary>
        /// 印刷設定コピー
        /// </summary>
        /// <param name="previous">コピー元の印刷設定</param>
        /// <param name="listDragPictBox">印刷位置座標リスト</param>
        public void copyParameter(PrintParam previous, List<CtmDraggablePictBox> listDragPictBox)
        {
            //コピー元の印刷設定をコピー先へコピーする
            m_PrintParam.m_rectDrawArea = previous.m_rectDrawArea;
            // Each setting of previous is assigned to m_PrintParam in turn. Layout results such as
            // the draw area, frame list, header/footer rectangle and current page number are taken
            // over as well as the user options.
            m_PrintParam.Piece = previous.Piece;
            m_PrintParam.AutoRotate = previous.AutoRotate;
            m_PrintParam.AutoCrop = previous.AutoCrop;
            m_PrintParam.m_pointAutoCrop = previous.m_pointAutoCrop;
            m_PrintParam.m_listPiece = previous.m_listPiece;
            m_PrintParam.m_listAutoCropTargetPiece = previous.m_listAutoCropTargetPiece;
            m_PrintParam.PictCopyNumber = previous.PictCopyNumber;
            m_PrintParam.InfoPrint = previous.InfoPrint;
            m_PrintParam.BasicInfoPrint = previous.BasicInfoPrint;
            m_PrintParam.CaptureInfoPrint = previous.CaptureInfoPrint;
            // The fonts are assigned from previous, not created here; end on a printer-target
            // instance disposes whatever fonts m_PrintParam holds at that time.
            m_PrintParam.InfoPrintFont = previous.InfoPrintFont;
            m_PrintParam.InfoPrintFontColor = previous.InfoPrintFontColor;
            m_PrintParam.InfoPrintingPosition = previous.InfoPrintingPosition;
            m_PrintParam.HeaderFooterPrint = previous.HeaderFooterPrint;
            m_PrintParam.HeaderFooterText = previous.HeaderFooterText;
            m_PrintParam.HeaderFooterPosition = previous.HeaderFooterPosition;
            m_PrintParam.HeaderFooterFont = previous.HeaderFooterFont;
            m_PrintParam.HeaderFooterFontColor = previous.HeaderFooterFontColor;
            m_PrintParam.m_rectHeaderFooter = previous.m_rectHeaderFooter;
            m_PrintParam.CurrentPageNumber = previous.CurrentPageNumber;
            m_PrintParam.OutputImageList = previous.OutputImageList;
            m_PrintParam.PhotoInfoList = previous.PhotoInfoList;
            m_PrintParam.PenWidth = previous.PenWidth;
            m_PrintParam.PrintSizeIndex = previous.PrintSizeIndex;
            // The field takes the caller's list itself rather than a copy, so boxes that
            // setDraggablePictBox adds later go into that same list.
            m_listDraggablePictBox = listDragPictBox;
        }

        /// <summary>
        /// 描画エリアをセット
        /// </summary>
        /// <param name="sender">イベントのソースとなったコンポーネント。</param>
        /// <param name="e">イベントを捕捉するのに必要なイベント情報を保持しているオブジェクト</param>
        public void setDrawArea(object sender, PrintPageEventArgs e)
        {
            // Origin and size start at zero and one of the two branches below fills them. The
            // result becomes m_rectDrawArea, from which every later frame, header/footer and
            // information-text position is measured.
            float originX = 0;
            float originY = 0;
            float strWidth = 0;
            float strHeight = 0;
            // Either condition alone is enough to take the clip-bounds path.
            if (Target.Printer == m_PrintParam.Target || e.PageSettings.PrintableArea.IsEmpty)
            {
                // The printer's visible clip bounds are used as the drawing area, so all later
                // layout starts at this origin. Mono's PostScript printer graphics report empty
                // bounds; the page is the drawing area there. Mono never sets PrintableArea, so
                // its preview takes its drawing area from here too.
                RectangleF visible = e.Graphics.VisibleClipBounds.IsEmpty ? (RectangleF)e.PageBounds : e.Graphics.VisibleClipBounds;
                originX = visible.X;
                originY = visible.Y;
                strWidth = visible.Width;
                strHeight = visible.Height;
            }
            else 
            {
                // Only the origin comes straight from PrintableArea; the width and height depend
                // on the orientation below.
                originX = e.PageSettings.PrintableArea.X;
                originY = e.PageSettings.PrintableArea.Y;
                // The code treats PrintableArea as portrait-oriented, so on a landscape page its
                // height becomes the drawing width and its width the drawing height: an 800 by
                // 1100 area becomes 1100 wide and 800 high.
                if (true == e.PageSettings.Landscape)
                {
                    strWidth = e.PageSettings.PrintableArea.Height;
                    strHeight = e.PageSettings.PrintableArea.Width;
                }
                else 
                {
                    strWidth = e.PageSettings.PrintableArea.Width;
                    strHeight =e.PageSettings.PrintableArea.Height;
                }
            }
            // Stored for the later steps. drawHeaderFooterText and createPieceFrameList both read
            // it, so this must run before them on each page.
            m_PrintParam.m_rectDrawArea = new RectangleF(originX,originY,strWidth,strHeight);
        }

        /// <summary>
        /// ヘッダフッタ印刷
        /// </summary>
        /// <param name="sender">イベントのソースとなったコンポーネント。</param>
        /// <param name="e">イベントを捕捉するのに必要なイベント情報を保持しているオブジェクト</param>
        public bool drawHeaderFooterText(object sender, PrintPageEventArgs e)
        {
            // When header/footer printing is off, or the text is null or empty, nothing is drawn
            // and m_rectHeaderFooter keeps its previous value; the method still reports success.
            if ((false == m_PrintParam.HeaderFooterPrint) || (string.IsNullOrEmpty(m_PrintParam.HeaderFooterText)))
            {
                return true;
            }
            // The brush is disposed after the DrawString call at the end of the method.
            SolidBrush brush = new SolidBrush(m_PrintParam.HeaderFooterFontColor);
            // The text is measured once with the configured font. The measured size gives the
            // rectangle that createPieceFrameList and drawInformationAuto later read to keep
            // frames and information text clear of the header or footer.
            SizeF strSize = e.Graphics.MeasureString(m_PrintParam.HeaderFooterText, m_PrintParam.HeaderFooterFont);

            // Starts at the origin with the measured size. Each case sets the position. When the
            // text is wider than the drawing area, a case pins X to the area's left edge and
            // narrows the width to the area's width, so DrawString clips the text.
            m_PrintParam.m_rectHeaderFooter = new RectangleF(0, 0, strSize.Width, strSize.Height);
            switch (m_PrintParam.HeaderFooterPosition)
            {
                case HeaderFooterPosition.UpperCenter:      //「上、中央」に出力
                    {
                        // Upper positions put the top of the text on the top edge of the drawing
                        // area.
                        m_PrintParam.m_rectHeaderFooter.Y = m_PrintParam.m_rectDrawArea.Y;
                        if (m_PrintParam.m_rectDrawArea.Width < strSize.Width)
                        {
                            m_PrintParam.m_rectHeaderFooter.X = m_PrintParam.m_rectDrawArea.X;
                            m_PrintParam.m_rectHeaderFooter.Width = m_PrintParam.m_rectDrawArea.Width;
                        }
                        else
                        {
                            m_PrintParam.m_rectHeaderFooter.X = (m_PrintParam.m_rectDrawArea.X + m_PrintParam.m_rectDrawArea.Width) / 2 - (strSize.Width / 2);
                        }
                    }
                    break;
                case HeaderFooterPosition.UpperRight:       //「上、右」に出力
                    {
                        m_PrintParam.m_rectHeaderFooter.Y = m_PrintParam.m_rectDrawArea.Y;
                        if (m_PrintParam.m_rectDrawArea.Width < strSize.Width)
                        {
                            m_PrintParam.m_rectHeaderFooter.X = m_PrintParam.m_rectDrawArea.X;
                            m_PrintParam.m_rectHeaderFooter.Width = m_PrintParam.m_rectDrawArea.Width;
                        }
                        else
                        {
                            // Right alignment puts the text's right edge on the area's right edge:
                            // with X 20, width 800 and text width 200, X becomes 620.
                            m_PrintParam.m_rectHeaderFooter.X = (m_PrintParam.m_rectDrawArea.X + m_PrintParam.m_rectDrawArea.Width) - strSize.Width;
                        }
                    }
                    break;
                case HeaderFooterPosition.LowerLeft:        //「下、左」に出力
                    {
                        // Lower positions put the bottom of the text on the bottom edge of the
                        // area: with Y 30, height 1000 and text height 20, Y becomes 1010.
                        m_PrintParam.m_rectHeaderFooter.Y = (m_PrintParam.m_rectDrawArea.Y + m_PrintParam.m_rectDrawArea.Height) - strSize.Height;
                        // Left alignment always starts at the area's left edge, so only the width
                        // may need clamping.
                        m_PrintParam.m_rectHeaderFooter.X = m_PrintParam.m_rectDrawArea.X;
                        if (m_PrintParam.m_rectDrawArea.Width < strSize.Width)
                        {
                            m_PrintParam.m_rectHeaderFooter.Width = m_PrintParam.m_rectDrawArea.Width;
                        }
                    }
                    break;
                case HeaderFooterPosition.LowerCenter:      //「下、中央」に出力
                    {
                        m_PrintParam.m_rectHeaderFooter.Y = (m_PrintParam.m_rectDrawArea.Y + m_PrintParam.m_rectDrawArea.Height) - strSize.Height;
                        if (m_PrintParam.m_rectDrawArea.Width < strSize.Width)
                        {
                            m_PrintParam.m_rectHeaderFooter.X = m_PrintParam.m_rectDrawArea.X;
                            m_PrintParam.m_rectHeaderFooter.Width = m_PrintParam.m_rectDrawArea.Width;
                        }
                        else
                        {
                            m_PrintParam.m_rectHeaderFooter.X = (m_PrintParam.m_rectDrawArea.X + m_PrintParam.m_rectDrawArea.Width) / 2 - (strSize.Width / 2);
                        }
                    }
                    break;
                case HeaderFooterPosition.LowerRight:       //「下、右」に出力
                    {
                        m_PrintParam.m_rectHeaderFooter.Y = (m_PrintParam.m_rectDrawArea.Y + m_PrintParam.m_rectDrawArea.Height) - strSize.Height;
                        if (m_PrintParam.m_rectDrawArea.Width < strSize.Width)
                        {
                            m_PrintParam.m_rectHeaderFooter.X = m_PrintParam.m_rectDrawArea.X;
                            m_PrintParam.m_rectHeaderFooter.Width = m_PrintParam.m_rectDrawArea.Width;
                        }
                        else
                        {
                            m_PrintParam.m_rectHeaderFooter.X = (m_PrintParam.m_rectDrawArea.X + m_PrintParam.m_rectDrawArea.Width) - strSize.Width;
                        }
                    }
                    break;
                // Any other position value, upper left included, puts the text at the area's
                // top-left corner.
                default:                                    //「上、左」に出力
                    {
                        m_PrintParam.m_rectHeaderFooter.Y = m_PrintParam.m_rectDrawArea.Y;
                        m_PrintParam.m_rectHeaderFooter.X = m_PrintParam.m_rectDrawArea.X;
                        if (m_PrintParam.m_rectDrawArea.Width < strSize.Width)
                        {
                            m_PrintParam.m_rectHeaderFooter.Width = m_PrintParam.m_rectDrawArea.Width;
                        }
                    }
                    break;
            }
            // The rectangle drawn here is the one left in m_rectHeaderFooter for the later layout
            // steps.
            e.Graphics.DrawString(m_PrintParam.HeaderFooterText, m_PrintParam.HeaderFooterFont, brush, m_PrintParam.m_rectHeaderFooter);
            brush.Dispose();
            return true;
        }

        /// <summary>
        /// 枠の座標リストを作成する
        /// </summary>
        /// <param name="sender">イベントのソースとなったコンポーネント。</param>
        /// <param name="e">イベントを捕捉するのに必要なイベント情報を保持しているオブジェクト</param>
        public bool createPieceFrameList(object sender, PrintPageEventArgs e)
        {
            // Any earlier list is emptied before a new list replaces it, so the frames always
            // follow the current draw area and piece settings.
            if (m_PrintParam.m_listPiece != null)
            {
                m_PrintParam.m_listPiece.Clear();
            }
            m_PrintParam.m_listPiece = new List<RectangleF>();

            // Layout begins from the draw area that setDrawArea stored; in fit-in mode the start
            // and height are reduced for the header or footer below.
            float xStart = m_PrintParam.m_rectDrawArea.X;
            float yStart = m_PrintParam.m_rectDrawArea.Y;
            float width = m_PrintParam.m_rectDrawArea.Width;
            float height = m_PrintParam.m_rectDrawArea.Height;

            // Fit-in mode makes a single frame that covers the whole drawing area.
            if (InfoPrintSize.PrintSize_FitIn == m_PrintParam.Piece.PrintSize)
            {
                // When a header or footer is printed, the frame starts below it and loses twice
                // its height, which leaves a band at both top and bottom whichever edge holds the
                // text. Example: Y 0, height 1000 and text height 20 give Y 20 and height 960.
                if (m_PrintParam.HeaderFooterPrint && (!string.IsNullOrEmpty(m_PrintParam.HeaderFooterText)))
                {
                    yStart = yStart + m_PrintParam.m_rectHeaderFooter.Height;
                    height = height - (m_PrintParam.m_rectHeaderFooter.Height * 2);
                }
                RectangleF rectImage = new RectangleF(xStart, yStart, width, height);
                m_PrintParam.m_listPiece.Add(rectImage);
            }
            else
            {
                // Grid mode lays out frames row by row, WidthCount per row over HeightCount rows,
                // with each frame at the piece's own size and centred in its cell.
                float pieceWidth = 0;
                float pieceHeight = 0;
                float pieceOriginalWidth = 0;
                float pieceOriginalHeight = 0;

                //枠を横・縦に枠数分作成し、印刷領域内に枠で画像印刷領域を分割する
                for (int height_Count = 0; height_Count < m_PrintParam.Piece.HeightCount; height_Count++)
                {
                    // The first row works out the cell size and the first frame's position; later
                    // rows reuse these values.
                    if (0 == height_Count)
                    {
                        //枠幅と高さ高さ設定
                        pieceWidth = (width / m_PrintParam.Piece.WidthCount);
                        // When the cell width comes out as an even whole number it is reduced by
                        // one: an 800-wide area with 2 columns gives 400, then 399. Fractional or
                        // odd widths are left as they are.
                        if (0 == pieceWidth % 2)
                        {
                            pieceWidth = pieceWidth - 1;
                        }
                        float fWidth = pieceWidth / 2;
                        // The frame is centred in its cell as cell left plus half the cell width
                        // minus half the frame width: with X 0, cell width 399 and frame width
                        // 300, X is 49.5.
                        pieceOriginalWidth = xStart + fWidth - (m_PrintParam.Piece.orgWidth / 2f);
                        // The cell height gets the same even-number reduction, and the frame is
                        // centred vertically in the same way.
                        pieceHeight = height / (float)m_PrintParam.Piece.HeightCount;
                        if (0 == pieceHeight % 2)
                        {
                            pieceHeight = pieceHeight - 1;
                        }
                        float fHeight = pieceHeight / 2;
                        pieceOriginalHeight = yStart + fHeight - (m_PrintParam.Piece.orgHeight / 2f);
                        RectangleF rectImage = new RectangleF(pieceOriginalWidth, pieceOriginalHeight,
                                                                                                    m_PrintParam.Piece.orgWidth, m_PrintParam.Piece.Height);
                        m_PrintParam.m_listPiece.Add(rectImage);              // 枠の座標リスト
                        // From here xStart and yStart track the current frame's position rather
                        // than the area's corner, so the next frame in the row lies one cell width
                        // further right.
                        xStart = pieceOriginalWidth;
                        yStart = pieceOriginalHeight;
                    }
                    else
                    {
                        // Each later row returns to the first column's X and moves down one cell
                        // height.
                        xStart = pieceOriginalWidth;
                        yStart = yStart + pieceHeight;
                        RectangleF rectImage = new RectangleF(xStart, yStart,
                                                                                                    m_PrintParam.Piece.orgWidth,m_PrintParam.Piece.Height);
                        m_PrintParam.m_listPiece.Add(rectImage);              // 枠の座標リスト
                    }
                    // The remaining frames of the row start at column 1 because column 0 was added
                    // above. The list therefore ends up in row-major order, with frame index equal
                    // to row times WidthCount plus column.
                    for (int width_Count = 1; width_Count < m_PrintParam.Piece.WidthCount; width_Count++)
                    {
                        xStart = xStart + pieceWidth;
                        RectangleF rectImage = new RectangleF(xStart, yStart,
                                                                                                    m_PrintParam.Piece.orgWidth, m_PrintParam.Piece.Height);
                        m_PrintParam.m_listPiece.Add(rectImage);              // 枠の座標リスト
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// 枠の描画をする
        /// </summary>
        /// <param name="sender">イベントのソースとなったコンポーネント。</param>
        /// <param name="e">イベントを捕捉するのに必要なイベント情報を保持しているオブジェクト</param>
        public bool drawPieceFrame(object sender, PrintPageEventArgs e)
        {
            int total = 0;
            int start = 0;
            int end = 0;

            // For the current page, the dialog works out the range start to end within its
            // returned list of image indices. It uses the image count, copy mode, copies per image
            // and frames per page; only the range is used here.
            List<int> pageImageInfoList = m_PrintReviewDlg.getOnePageImageInfoAll(m_PrintParam.OutputImageList.Count,
                                                                                                                                                                                                m_PrintReviewDlg.isPictCopy,
                                                                                                                                                                                                m_PrintParam.PictCopyNumber,
                                                                                                                                                                                                m_PrintParam.m_listPiece.Count,
                                                                                                                                                                                                m_PrintParam.CurrentPageNumber,
                                                                                                                                                                                                ref start,
                                                                                                                                                                                                ref end);

            // Number of images on this page: start 8 and end 11 give 4. Only that many frames are
            // outlined, so frames beyond the page's images stay undrawn.
            total = end - start + 1;
            // Frames are outlined in light grey with a pen 0.1 wide.
            System.Drawing.Color color = System.Drawing.Color.FromArgb(220, 220, 220);
            Pen penGrayFrame = new Pen(color, 0.1F);
            // drawImageInPiece and the information-text methods offset positions by PenWidth, so
            // they see this value only when this method runs before them on the page.
            m_PrintParam.PenWidth = penGrayFrame.Width;
            try
            {
                // Frames are taken from index 0 onward, the same frames that drawImage fills in
                // order.
                for (int index = 0; index < total; index++)
                {
                    RectangleF frame = m_PrintParam.m_listPiece[index];
                    e.Graphics.DrawRectangle(penGrayFrame, frame.X, frame.Y, frame.Width, frame.Height);
                }
            }
            catch (OverflowException)
            {
                return(false);
            }
            catch (System.Exception)
            {
                return(false);
            }
            finally
            {
                penGrayFrame.Dispose();
            }
            return true;
        }

        /// <summary>
        /// 印刷物の画像による印刷物作成実行
        /// </summary>
        /// <param name="sender">イベントのソースとなったコンポーネント。</param>
        /// <param name="e">イベントを捕捉するのに必要なイベント情報を保持しているオブジェクト</param>
        public bool drawImage(object sender, PrintPageEventArgs e)
        {
            // Nearest-neighbour interpolation is set on the page graphics before any image is
            // drawn on it.
            e.Graphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.NearestNeighbor;
            //枠の総数
            int total = m_PrintParam.OutputImageList.Count;
            if (m_PrintReviewDlg.isPictCopy)
            {
                total = m_PrintParam.OutputImageList.Count * m_PrintParam.PictCopyNumber;
            }
            int start = 0;
            int end = 0;
            // Same page range as in drawPieceFrame; the entries from start to end are indices into
            // both OutputImageList and PhotoInfoList.
            List<int> pageImageInfoList = m_PrintReviewDlg.getOnePageImageInfoAll(m_PrintParam.OutputImageList.Count,
                                                                                                                                                                                                m_PrintReviewDlg.isPictCopy,
                                                                                                                                                                                                m_PrintParam.PictCopyNumber,
                                                                                                                                                                                                m_PrintParam.m_listPiece.Count,
                                                                                                                                                                                                m_PrintParam.CurrentPageNumber,
                                                                                                                                                                                                ref start,
                                                                                                                                                                                                ref end);
            // Frame index on this page, counted from zero apart from the range position.
            int pieceListIndex = 0;
            for (int pageImageInfoListIndex = start; pageImageInfoListIndex <= end; pageImageInfoListIndex++)
            {
                // Maps the page slot to an image index; the same index selects the photo
                // information further down.
                int index = pageImageInfoList[pageImageInfoListIndex];
                RectangleF rectPieceFrame = m_PrintParam.m_listPiece[pieceListIndex];
                Image img = m_PrintParam.OutputImageList[index];
                // A null image leaves its frame empty, but the information text for that slot is
                // still drawn.
                if (null != img)
                {
                    drawImageInPiece(pieceListIndex, rectPieceFrame, img, e);
                }
                //情報印刷するしない
                if (InfoPrintSize.PrintSize_FitIn != m_PrintParam.Piece.PrintSize)
                {
                    PhotoInfo photoInfo = m_PrintParam.PhotoInfoList[index];
                    drawInformationPrintText(pieceListIndex, rectPieceFrame, photoInfo, e);
                }
                pieceListIndex++;
            }
            return true;
        }

        /// <summary>
        /// Draws one image into one frame. For the printer target it works out, from the preview
        /// box geometry, which part of the image to print and draws it; for any other target it
        /// builds the draggable preview box instead.
        /// </summary>
        public bool drawImageInPiece(int index, RectangleF rectPieceFrame, Image img, PrintPageEventArgs e)
        {
            bool bRotate = false;
            //画像と枠との縦横で大きい方にあわせて表示する（回転あり）
            SizeF fitImageSize = calculateImageSizeInPiece(rectPieceFrame, img);
            if (m_PrintParam.AutoRotate)
            {
                // Rotation happens when the frame is landscape and the image portrait, or the
                // reverse; a square frame or square image never rotates. After rotating, the
                // fitted size is computed again.
                if (((rectPieceFrame.Width > rectPieceFrame.Height) && (img.Width < img.Height))
                    || ((rectPieceFrame.Height > rectPieceFrame.Width) && (img.Height < img.Width)))
                {
                    // The image object itself is rotated, not a copy, so the OutputImageList entry
                    // passed in stays rotated until the matching rotation at the end of the
                    // method.
                    img.RotateFlip(RotateFlipType.Rotate270FlipNone);
                    fitImageSize = calculateImageSizeInPiece(rectPieceFrame, img);
                    bRotate = true;
                }
            }

            // The image starts just inside the frame line, offset by PenWidth.
            float frameStartX = rectPieceFrame.X + m_PrintParam.PenWidth;
            // When the fitted image is narrower than the frame minus the pen width, it is centred
            // horizontally: frame X 100, width 400, pen 0.1 and image width 200 give 100.1 +
            // 199.95 - 100 = 200.05.
            if (fitImageSize.Width < (rectPieceFrame.Width - m_PrintParam.PenWidth))
            {
                //画像が枠より小さい場合は、枠に対して中央に表示する
                float halfWidth = (rectPieceFrame.Width - m_PrintParam.PenWidth) / 2;
                frameStartX = frameStartX + halfWidth - (fitImageSize.Width / 2);
            }
            // The same centring is applied vertically.
            float frameStartY = rectPieceFrame.Y + m_PrintParam.PenWidth;
            if (fitImageSize.Height < (rectPieceFrame.Height - m_PrintParam.PenWidth))
            {
                //画像が枠より小さい場合は、枠に対して中央に表示する
                float halfHeight = ((rectPieceFrame.Height - m_PrintParam.PenWidth) / 2);
                frameStartY = frameStartY + halfHeight - (fitImageSize.Height / 2);
            }
            RectangleF frameRect = new RectangleF(frameStartX, frameStartY, fitImageSize.Width, fitImageSize.Height);
            // With auto crop the image is drawn over the whole frame, and the source region chosen
            // below decides which part of the image fills it.
            if (m_PrintParam.AutoCrop)
            {
                frameRect = rectPieceFrame;
            }

            PrintPreviewControl ppc = m_PrintReviewDlg.ppcPrintReview;

            Size printPageSize = new Size(0, 0);
            Size printCtlSize = new Size(0, 0);
            // Paper size in page units and the fixed preview client size, both already swapped for
            // landscape.
            gePrintPaperAndClientSize(out printPageSize, out printCtlSize);

            Single printCtlGreyMarginW = 0;
            Single printCtlGreyMarginH = 0;
            // Grey border between the preview control's edge and the paper drawn inside it, per
            // side.
            getPrintCtlGreyMargin(out printCtlGreyMarginW, out printCtlGreyMarginH);
            // Preview pixels per page unit are the control size minus both borders, divided by the
            // paper size: a control 300 wide with borders of 30 and paper 850 wide gives 240 /
            // 850, about 0.28.
            float fPpcWBy = (float)((ppc.Bounds.Width - (printCtlGreyMarginW * 2)) / printPageSize.Width);
            float fPpcHBy = (float)((ppc.Bounds.Height - (printCtlGreyMarginH * 2)) / printPageSize.Height);

            // The frame is scaled into preview coordinates and then offset by the control's
            // location plus the grey border. This gives its rectangle in dialog coordinates, the
            // same place where setDraggablePictBox puts the box.
            float orgX = frameRect.X * fPpcWBy;
            float orgY = frameRect.Y * fPpcHBy; //印刷する画像座標
            float orgW = frameRect.Width * fPpcWBy;
            float orgH = frameRect.Height * fPpcHBy;
            RectangleF tmpFrameRect = new RectangleF(orgX + (m_PrintReviewDlg.ppcPrintReview.Location.X + printCtlGreyMarginW),
                                                                                                                                orgY + (m_PrintReviewDlg.ppcPrintReview.Location.Y + printCtlGreyMarginH),
                                                                                                                                orgW, orgH);
            if (m_PrintParam.Target == Target.Printer)
            {
                //プリント印刷
                if (m_listDraggablePictBox.Count <= index)
                {
                    index = 0;
                }
                //画像の印刷（荒れなくするための処理）
                float fRatio = ((float)img.Width / (float)tmpFrameRect.Width);

                
                // Which ratio applies depends on whether the box's client width equals its inner
                // picture box width minus 2; the two branches compare aspect ratios differently.
                if (m_listDraggablePictBox[index].ClientRectangle.Width == m_listDraggablePictBox[index].pictureBox1.Width-2)
                {
                    
                    // With auto crop the image covers the frame, so the ratio follows the side
                    // that fits exactly. For a portrait image in a frame that is proportionally
                    // taller than the image, the heights match and the height ratio is used;
                    // otherwise the width ratio is used.
                    if (m_PrintParam.AutoCrop)
                    {
                        if (img.Width < img.Height)
                        {
                            if ((float)tmpFrameRect.Height / (float)tmpFrameRect.Width > (float)img.Height / (float)img.Width)
                            {
                                fRatio = (float)img.Height / (float)tmpFrameRect.Height;
                            }
                            else
                            {
                                fRatio = (float)img.Width / (float)tmpFrameRect.Width;
                            }
                        }
                        else
                        {
                            //横長
                            if ((float)tmpFrameRect.Width / (float)tmpFrameRect.Height > (float)img.Width / (float)img.Height)
                            {
                                fRatio = (float)img.Width / (float)tmpFrameRect.Width;
                            }
                            else
                            {
                                fRatio = (float)img.Height / (float)tmpFrameRect.Height;
                            }
                            // Writes the chosen values to the console; it has no effect on the
                            // result.
                            Console.WriteLine("★ img.Height:" + img.Height + " tmpFrameRect.Height:" + tmpFrameRect.Height + " fRatio:" + fRatio);
                        }
                    }
                    else
                    {
                        // Without auto crop the image is scaled by its width in this branch.
                        fRatio = ((float)img.Width / (float)tmpFrameRect.Width);
                    }
                    
                }
                else
                {
                    // In this branch auto crop compares the image's aspect with the page frame's
                    // aspect. An image wider than the frame matches heights; any other image
                    // matches widths.
                    if (m_PrintParam.AutoCrop)
                    {
                        if ((float)img.Width / (float)img.Height > frameRect.Width / frameRect.Height)
                        {
                            fRatio = (float)img.Height / (float)tmpFrameRect.Height;
                        }
                        else
                        {
                            fRatio = (float)img.Width / (float)tmpFrameRect.Width;
                        }
                    }
                    else
                    {
                        // Without auto crop this branch uses the height ratio.
                        fRatio = (float)img.Height / (float)tmpFrameRect.Height;
                    }
                }
                // Converts the frame index on this page into a position over all pages: frame 2 on
                // page 3 with 4 frames per page gives 2 + 2 * 4 = 10.
                int pictListIndex = index + ((m_PrintParam.CurrentPageNumber - 1) * m_PrintParam.Piece.Total);
                // An entry of exactly (1,1) is replaced by the centred position that resetCropPos
                // computes, and the list is updated so that later reads find the computed value.
                if (m_PrintParam.AutoCropTargetPieceList[pictListIndex].X == 1)
                {
                    if (m_PrintParam.AutoCropTargetPieceList[pictListIndex].Y == 1)
                    {
                        Point updateLocation = new Point();
                        resetCropPos(index, tmpFrameRect, img.Width, img.Height, out updateLocation);
                        m_PrintParam.AutoCropTargetPieceList[pictListIndex] = updateLocation;
                    }
                }
                // Source origin in image pixels is the box's client position minus the stored crop
                // location, scaled by fRatio: client X 0 and stored X -20 give 20 preview pixels,
                // which times fRatio 10 gives 200 image pixels.
                float orgRectImgX = (m_listDraggablePictBox[index].ClientRectangle.X - m_PrintParam.AutoCropTargetPieceList[pictListIndex].X) * fRatio;
                float orgRectImgY = (m_listDraggablePictBox[index].ClientRectangle.Y - m_PrintParam.AutoCropTargetPieceList[pictListIndex].Y) * fRatio;
                // Without auto crop the source runs from that origin to the image's right and
                // bottom edges.
                RectangleF rectOrg = new RectangleF(orgRectImgX, orgRectImgY, img.Width - orgRectImgX, img.Height - orgRectImgY);
                if (m_PrintParam.AutoCrop)
                {
                    // With auto crop the source keeps the frame's aspect ratio. A relatively wider
                    // image keeps its full height and takes a width of height times frame width
                    // over frame height: 2000 high into a 300 by 200 frame gives 3000. The origin
                    // is pulled back so the region ends at the image's edge.
                    if ((float)img.Width / (float)img.Height > frameRect.Width / frameRect.Height)
                    {
                        float orgRectImgWidth = (int)Math.Round((double)(img.Height / ((float)frameRect.Height / (float)frameRect.Width)));
                        if (img.Width < orgRectImgX + orgRectImgWidth)
                        {
                            orgRectImgX = img.Width - orgRectImgWidth;
                        }
                        rectOrg = new RectangleF(orgRectImgX, orgRectImgY, orgRectImgWidth, img.Height);
                    }
                    else
                    {
                        // A relatively taller image keeps its full width and takes a height from
                        // the frame's aspect in the same way, with the origin clamped so the
                        // region ends at the bottom edge.
                        float orgRectImgHeight = (int)Math.Round((double)(img.Width / ((float)frameRect.Width / (float)frameRect.Height)));
                        if (img.Height < orgRectImgY + orgRectImgHeight)
                        {
                            orgRectImgY = img.Height - orgRectImgHeight;
                        }
                        rectOrg = new RectangleF(orgRectImgX, orgRectImgY, img.Width, orgRectImgHeight);
                    }
                }
                // libgdiplus draws an image on its PostScript page in the page's points, without
                // the page unit (Display, 1/100 inch) that the frame lines get: the image is given
                // in points.
                e.Graphics.PageUnit = GraphicsUnit.Point;
                // Multiplying by 0.72 turns the frame's 1/100-inch values into points at 72 per
                // inch: a frame X of 100 becomes 72.
                e.Graphics.DrawImage(img, new RectangleF(frameRect.X * 0.72f, frameRect.Y * 0.72f, frameRect.Width * 0.72f, frameRect.Height * 0.72f), rectOrg, GraphicsUnit.Pixel);
                // The unit is set back so the frame lines and text drawn afterwards keep using
                // Display units.
                e.Graphics.PageUnit = GraphicsUnit.Display;
            }
            else
            {
                //プレビュー表示
                SizeF framesize = new SizeF(rectPieceFrame.Width, rectPieceFrame.Height);
                setDraggablePictBox(index, tmpFrameRect, framesize, img);
            }

            // Rotate270 followed by Rotate90 returns the pixels to the orientation they had when
            // the method was entered.
            if (bRotate)
            {
                //回転させた画像のベースを戻す！
                img.RotateFlip(RotateFlipType.Rotate90FlipNone);
            }
            return true;
        }

        /// <summary>
        /// フレームに対して画像を調整したサイズを返す
        /// </summary>
        /// <param name="rectPieceFrame">フレームの領域情報</param>
        /// <param name="img">画像</param>
        public SizeF calculateImageSizeInPiece(RectangleF rectPieceFrame, Image img)
        {
            //印刷物は100DPIにしないと小さくなる
            float vr = img.VerticalResolution;
            // The same zero guard is used for every divisor in this method.
            if (0 == img.VerticalResolution)
            {
                //分母に0渡すと無限大になる
                vr = 1;
            }
            // Pixel counts are converted into print units of 1/100 inch using the image
            // resolution: 300 pixels at 100 dpi gives 300.
            float inchToMillimeterWidth = img.Width / vr * 100;//printでは100DPIで行われる
            vr = img.HorizontalResolution;
            if (0 == img.HorizontalResolution)
            {
                vr = 1;
            }
            float inchToMillimeterHeight = img.Height / vr * 100;//printでは100DPIで行われる

            vr = inchToMillimeterWidth;//=0における対策
            // A zero converted size would divide by zero; with 1 in its place the ratio is simply
            // the frame size.
            if (0 == inchToMillimeterWidth)
            {
                vr = 1;
            }
            float rectPieceFrameWidthMillimeter = rectPieceFrame.Width / vr;
            vr = inchToMillimeterHeight;//=0における対策
            if (0 == inchToMillimeterHeight)
            {
                vr = 1;
            }
            float rectPieceFrameHeightMillimeter = rectPieceFrame.Height / vr;
            // The smaller of the two frame-to-image ratios is used for both sides, so the whole
            // image fits with its aspect kept. Example: an image of 300 by 200 units in a 150 by
            // 150 frame gives ratios 0.5 and 0.75, hence 0.5 and a size of 150 by 100.
            float whRatioWH = Math.Min(rectPieceFrameWidthMillimeter, rectPieceFrameHeightMillimeter);

            //求めた倍率を使って画像の横と高さを求める
            float showWidth = inchToMillimeterWidth * whRatioWH;
            float showHeight = inchToMillimeterHeight * whRatioWH;
            SizeF showSize = new SizeF(showWidth, showHeight);
            return (showSize);
        }

        /// <summary>
        /// 印刷物の情報印刷物作成
        /// </summary>
        /// <param name="pieceListIndex">枠リストの添字</param>
        /// <param name="rectPieceFrame">枠一個分の情報</param>
        /// <param name="photoInfo">画像に関する各表示情報</param>
        /// <param name="e">イベントを捕捉するのに必要なイベント情報を保持しているオブジェクト</param>
        public bool drawInformationPrintText(int pieceListIndex, RectangleF rectPieceFrame, PhotoInfo photoInfo, PrintPageEventArgs e)
        {
            // Nothing is drawn when information printing is off.
            if (false == m_PrintParam.InfoPrint)
            {
                return (true);
            }
            SolidBrush brush = new SolidBrush(m_PrintParam.InfoPrintFontColor);
            SizeF outputTextFileDataNameSize = new SizeF(0, 0);
            SizeF outputTextCameraNameSize = new SizeF(0, 0);
            // The file name is always the first line; when a date is present it is appended after
            // a space.
            string outputTextFileNameDate = photoInfo.filename;
            if (m_PrintParam.BasicInfoPrint)
            {
                if (!string.IsNullOrEmpty(photoInfo.date))
                {
                    outputTextFileNameDate = outputTextFileNameDate + " " + photoInfo.date;
                }
                //印刷ファイル名・撮影日時領域の大きさを取得
                outputTextFileDataNameSize = e.Graphics.MeasureString(outputTextFileNameDate, m_PrintParam.InfoPrintFont);
                // The camera name gets its own line and is measured separately. An empty name
                // leaves its size at zero, which drawInformationAuto relies on when it adds up the
                // text height.
                if (!string.IsNullOrEmpty(photoInfo.cameraName))
                {
                    //カメラ名領域の大きさを取得
                    outputTextCameraNameSize = e.Graphics.MeasureString(photoInfo.cameraName, m_PrintParam.InfoPrintFont);
                }
            }
            SizeF captureInfoSize = new SizeF(0, 0);
            string outputTextCaptureInfo = null;
            // The capture details that are present are joined with spaces into one line, in a
            // fixed order: shutter speed, iris, sensitivity, exposure revision, focal length.
            if (m_PrintParam.CaptureInfoPrint)
            {
                if (!string.IsNullOrEmpty(photoInfo.shutterSpeed))
                {
                    outputTextCaptureInfo = photoInfo.shutterSpeed;
                }
                if (!string.IsNullOrEmpty(photoInfo.iris))
                {
                    outputTextCaptureInfo = (outputTextCaptureInfo + " ") + photoInfo.iris;
                }
                if (!string.IsNullOrEmpty(photoInfo.sensitivity))
                {
                    outputTextCaptureInfo = (outputTextCaptureInfo + " ") + photoInfo.sensitivity;
                }
                if (!string.IsNullOrEmpty(photoInfo.exposureRevision))
                {
                    outputTextCaptureInfo = (outputTextCaptureInfo + " ") + photoInfo.exposureRevision;
                }
                if (!string.IsNullOrEmpty(photoInfo.focalLength))
                {
                    outputTextCaptureInfo = (outputTextCaptureInfo + " ") + photoInfo.focalLength;
                }
                // When no detail is present the string stays null and its size stays zero; the
                // position methods check the string before drawing that line.
                if (!string.IsNullOrEmpty(outputTextCaptureInfo))
                {
                    //撮影情報領域の大きさを取得
                    captureInfoSize = e.Graphics.MeasureString(outputTextCaptureInfo, m_PrintParam.InfoPrintFont);
                }
            }

            // Each position has its own method. Any value not listed falls back to the automatic
            // choice, which also needs the frame index.
            switch (m_PrintParam.InfoPrintingPosition)
            {
                case InfoPrintingPosition.LowerLeft_ImageOutSide:
                    {
                        drawInformationLowerLeftOut(photoInfo,
                            outputTextFileNameDate, outputTextFileDataNameSize, outputTextCameraNameSize, outputTextCaptureInfo, captureInfoSize,
                            brush, rectPieceFrame, e);
                    }
                    break;
                case InfoPrintingPosition.LowerCenter_ImageOutSide:
                    {
                        drawInformationLowerCenterOut(photoInfo,
                            outputTextFileNameDate, outputTextFileDataNameSize, outputTextCameraNameSize, outputTextCaptureInfo, captureInfoSize,
                            brush, rectPieceFrame, e);
                    }
                    break;
                case InfoPrintingPosition.LowerRight_ImageOutSide:
                    {
                        drawInformationLowerRightOut(photoInfo,
                            outputTextFileNameDate, outputTextFileDataNameSize, outputTextCameraNameSize, outputTextCaptureInfo, captureInfoSize,
                            brush, rectPieceFrame, e);
                    }
                    break;
                case InfoPrintingPosition.LowerLeft_ImageInSide:
                    {
                        drawInformationLowerLeftIn(photoInfo,
                            outputTextFileNameDate, outputTextFileDataNameSize, outputTextCameraNameSize, outputTextCaptureInfo, captureInfoSize,
                            brush, rectPieceFrame, e);
                    }
                    break;
                case InfoPrintingPosition.LowerCenter_ImageInSide:
                    {
                        drawInformationLowerCenterIn(photoInfo,
                            outputTextFileNameDate, outputTextFileDataNameSize, outputTextCameraNameSize, outputTextCaptureInfo, captureInfoSize,
                            brush, rectPieceFrame, e);
                    }
                    break;
                case InfoPrintingPosition.LowerRight_ImageInSide:
                    {
                        drawInformationLowerRightIn(photoInfo,
                            outputTextFileNameDate, outputTextFileDataNameSize, outputTextCameraNameSize, outputTextCaptureInfo, captureInfoSize,
                            brush, rectPieceFrame, e);
                    }
                    break;
                default: //自動
                    {
                        drawInformationAuto(photoInfo,
                            outputTextFileNameDate, outputTextFileDataNameSize, outputTextCameraNameSize, outputTextCaptureInfo, captureInfoSize,
                            brush, pieceListIndex, rectPieceFrame, e);
                    }
                    break;
            }
            // The brush is shared by whichever position method ran and is disposed once here.
            brush.Dispose();
            return true;
        }

        /// <summary>
        /// 各情報を枠の外の印刷位置に印刷する
        /// </summary>
        /// <param name="photoInfo">画像に関する各表示情報</param>
        /// <param name="outputTextFileNameDate">印刷対象のファイル名</param>
        /// <param name="sizeTextFileNameDate">印刷対象のファイル名の大きさ</param>
        /// <param name="sizeCameraName">印刷対象の撮影カメラ名の大きさ</param>
        /// <param name="outputTextCaptureInfo">印刷対象の撮影情報</param>
        /// <param name="sizeCaptureInfo">印刷対象の撮影情報の大きさ</param>
        /// <param name="brushPrintInfoFont">枠の外の情報印刷文字色情報</param>
        /// <param name="pieceListIndex">印象リストの下表</param>
        /// <param name="rectPieceFrame">枠一個分の情報</param>
        /// <param name="e">イベントを捕捉するのに必要なイベント情報を保持しているオブジェクト</param>
        public void drawInformationAuto(PhotoInfo photoInfo,
            string outputTextFileNameDate, SizeF sizeTextFileNameDate, SizeF sizeCameraName, string outputTextCaptureInfo, SizeF sizeCaptureInfo,
            SolidBrush brushPrintInfoFont,
            int pieceListIndex, RectangleF rectPieceFrame, PrintPageEventArgs e)
        {
            float moveHeight = 0;
            // Total height of the lines that would be drawn; lines that are not printed add
            // nothing because their sizes stayed zero.
            float PrintInfo_h_frame = sizeTextFileNameDate.Height + sizeCameraName.Height + sizeCaptureInfo.Height;
            //描画エリア内の枠を対象に、(描画領域の高さ－枠数ｘ枠高さ）の領域を情報印刷領域として取得する
            if ((m_PrintParam.Piece.Total - m_PrintParam.Piece.WidthCount) <= pieceListIndex)
            {
                // Reaching here means the frame is in the last row: with Total 6 and WidthCount 3
                // that is indexes 3 to 5. When a header or footer is printed at a lower position,
                // the gap ends at its top edge.
                if (m_PrintParam.HeaderFooterPrint && (!string.IsNullOrEmpty(m_PrintParam.HeaderFooterText)) &&
                    ((HeaderFooterPosition.LowerRight == m_PrintParam.HeaderFooterPosition) || (HeaderFooterPosition.LowerLeft == m_PrintParam.HeaderFooterPosition)
                        || (HeaderFooterPosition.LowerCenter == m_PrintParam.HeaderFooterPosition)))
                {
                    moveHeight = m_PrintParam.m_rectHeaderFooter.Y - (rectPieceFrame.Y + rectPieceFrame.Height);
                }
                else
                {
                    // Otherwise the gap runs to the bottom of the drawing area.
                    moveHeight = (m_PrintParam.m_rectDrawArea.Y + m_PrintParam.m_rectDrawArea.Height) - (rectPieceFrame.Y + rectPieceFrame.Height);
                }
            }
            else
            {
                // Other frames measure the gap to the top of the frame directly below, which is
                // WidthCount entries later in the row-major list.
                moveHeight = (m_PrintParam.m_listPiece[pieceListIndex + m_PrintParam.Piece.WidthCount].Y - (rectPieceFrame.Y + rectPieceFrame.Height));
            }
            // Text goes below the frame only when it fits strictly inside the gap. For example, 30
            // units of text with a gap of 25 are drawn inside the frame's lower right instead.
            if (PrintInfo_h_frame < moveHeight)
            {
                //情報印刷領域に情報を印刷する
                drawInformationLowerRightOut(photoInfo,
                    outputTextFileNameDate, sizeTextFileNameDate, sizeCameraName, outputTextCaptureInfo, sizeCaptureInfo,
                    brushPrintInfoFont,
                    rectPieceFrame, e);
                return;
            }
            else
            {
                //枠内に情報を印刷する
                drawInformationLowerRightIn(photoInfo,
                    outputTextFileNameDate, sizeTextFileNameDate, sizeCameraName, outputTextCaptureInfo, sizeCaptureInfo,
                    brushPrintInfoFont,
                    rectPieceFrame, e);
            }
            return;
        }

        /// <summary>
        /// 各情報を枠の外の左下に印刷する
        /// </summary>
        /// <param name="photoInfo">画像に関する各表示情報</param>
        /// <param name="outputTextFileNameDate">印刷対象のファイル名</param>
        /// <param name="sizeTextFileNameDate">印刷対象のファイル名の大きさ</param>
        /// <param name="sizeCameraName">印刷対象の撮影カメラ名の大きさ</param>
        /// <param name="outputTextCaptureInfo">印刷対象の撮影情報</param>
        /// <param name="sizeCaptureInfo">印刷対象の撮影情報の大きさ</param>
        /// <param name="brushPrintInfoFont">枠の外の情報印刷文字色情報</param>
        /// <param name="rectPieceFrame">枠一個分の情報</param>
        /// <param name="e">イベントを捕捉するのに必要なイベント情報を保持しているオブジェクト</param>
        public void drawInformationLowerLeftOut(PhotoInfo photoInfo,
            string outputTextFileNameDate, SizeF sizeTextFileNameDate, SizeF sizeCameraName, string outputTextCaptureInfo, SizeF sizeCaptureInfo,
            SolidBrush brushPrintInfoFont,
            RectangleF rectPieceFrame, PrintPageEventArgs e)
        {
            // Rectangles start at the measured text sizes. Lines are stacked downward from just
            // below the frame line: file name and date, then camera name, then capture details.
            RectangleF rct = new RectangleF(0, 0, sizeTextFileNameDate.Width, sizeTextFileNameDate.Height);
            RectangleF rectCameraName = new RectangleF(0, 0, sizeCameraName.Width, sizeCameraName.Height);
            if (m_PrintParam.BasicInfoPrint)
            {
                rct.X = rectPieceFrame.X;
                // Text wider than the frame is cut to the frame's width so DrawString clips it;
                // shorter text keeps its measured width.
                if (rectPieceFrame.Width < sizeTextFileNameDate.Width)
                {
                    rct.Width = rectPieceFrame.Width;
                }
                // The first line starts one pen width below the frame's bottom edge.
                rct.Y = (rectPieceFrame.Y + rectPieceFrame.Height) + m_PrintParam.PenWidth;
                e.Graphics.DrawString(outputTextFileNameDate, m_PrintParam.InfoPrintFont, brushPrintInfoFont, rct);
                if (!string.IsNullOrEmpty(photoInfo.cameraName))
                {
                    rectCameraName.X = rectPieceFrame.X;
                    if (rectPieceFrame.Width < sizeCameraName.Width)
                    {
                        rectCameraName.Width = rectPieceFrame.Width;
                    }
                    rectCameraName.Y = rct.Y + rct.Height;
                    e.Graphics.DrawString(photoInfo.cameraName, m_PrintParam.InfoPrintFont, brushPrintInfoFont, rectCameraName);
                }
            }
            // Capture details go under the lowest line already drawn, or straight under the frame
            // when basic information is off.
            if (m_PrintParam.CaptureInfoPrint && !string.IsNullOrEmpty(outputTextCaptureInfo))
            {
                RectangleF rectCaptureInfo = new RectangleF(0, 0, sizeCaptureInfo.Width, sizeCaptureInfo.Height);
                rectCaptureInfo.X = rectPieceFrame.X;
                if (rectPieceFrame.Width < sizeCaptureInfo.Width)
                {
                    rectCaptureInfo.Width = rectPieceFrame.Width;
                }
                if (m_PrintParam.BasicInfoPrint)
                {
                    if (!string.IsNullOrEmpty(photoInfo.cameraName))
                    {
                        rectCaptureInfo.Y = rectCameraName.Y + rectCameraName.Height;
                    }
                    else
                    {
                        rectCaptureInfo.Y = rct.Y + rct.Height;
                    }
                }
                else
                {
                    rectCaptureInfo.Y = (rectPieceFrame.Y + rectPieceFrame.Height) + m_PrintParam.PenWidth;
                }
                e.Graphics.DrawString(outputTextCaptureInfo, m_PrintParam.InfoPrintFont, brushPrintInfoFont, rectCaptureInfo);
            }
        }

        /// <summary>
        /// 各情報を枠の外の下中央に印刷する
        /// </summary>
        /// <param name="photoInfo">画像に関する各表示情報</param>
        /// <param name="outputTextFileNameDate">印刷対象のファイル名</param>
        /// <param name="sizeTextFileNameDate">印刷対象のファイル名の大きさ</param>
        /// <param name="sizeCameraName">印刷対象の撮影カメラ名の大きさ</param>
        /// <param name="outputTextCaptureInfo">印刷対象の撮影情報</param>
        /// <param name="sizeCaptureInfo">印刷対象の撮影情報の大きさ</param>
        /// <param name="brushPrintInfoFont">枠の外の情報印刷文字色情報</param>
        /// <param name="rectPieceFrame">枠一個分の情報</param>
        /// <param name="e">イベントを捕捉するのに必要なイベント情報を保持しているオブジェクト</param>
        public void drawInformationLowerCenterOut(PhotoInfo photoInfo,
            string outputTextFileNameDate, SizeF sizeTextFileNameDate, SizeF sizeCameraName, string outputTextCaptureInfo, SizeF sizeCaptureInfo,
            SolidBrush brushPrintInfoFont,
            RectangleF rectPieceFrame, PrintPageEventArgs e)
        {
            // Same downward stacking as the lower-left variant, but each line is centred under the
            // frame. A line wider than the frame is instead left-aligned and cut to the frame's
            // width.
            RectangleF rct = new RectangleF(0, 0, sizeTextFileNameDate.Width, sizeTextFileNameDate.Height);
            RectangleF rectCameraName = new RectangleF(0, 0, sizeCameraName.Width, sizeCameraName.Height);
            if (m_PrintParam.BasicInfoPrint)
            {
                rct.X = rectPieceFrame.X;
                if (rectPieceFrame.Width < sizeTextFileNameDate.Width)
                {
                    rct.X = rectPieceFrame.X;
                    rct.Width = rectPieceFrame.Width;
                }
                else
                {
                    // Centring: frame X 100, width 400 and text width 100 give 100 + 200 - 50 =
                    // 250.
                    rct.X = (rectPieceFrame.X + (rectPieceFrame.Width / 2)) - (sizeTextFileNameDate.Width / 2);
                }
                rct.Y = (rectPieceFrame.Y + rectPieceFrame.Height) + m_PrintParam.PenWidth;
                e.Graphics.DrawString(outputTextFileNameDate, m_PrintParam.InfoPrintFont, brushPrintInfoFont, rct);
                if (!string.IsNullOrEmpty(photoInfo.cameraName))
                {
                    if (rectPieceFrame.Width < sizeCameraName.Width)
                    {
                        rectCameraName.X = rectPieceFrame.X;
                        rectCameraName.Width = rectPieceFrame.Width;
                    }
                    else
                    {
                        rectCameraName.X = (rectPieceFrame.X + (rectPieceFrame.Width / 2)) - (sizeCameraName.Width / 2);
                    }
                    rectCameraName.Y = rct.Y + rct.Height;
                    e.Graphics.DrawString(photoInfo.cameraName, m_PrintParam.InfoPrintFont, brushPrintInfoFont, rectCameraName);
                }
            }
            // The capture line is centred the same way and goes under the last line drawn.
            if (m_PrintParam.CaptureInfoPrint && !string.IsNullOrEmpty(outputTextCaptureInfo))
            {
                RectangleF rectCaptureInfo = new RectangleF(0, 0, sizeCaptureInfo.Width, sizeCaptureInfo.Height);
                if (rectPieceFrame.Width < sizeCaptureInfo.Width)
                {
                    rectCaptureInfo.X = rectPieceFrame.X;
                    rectCaptureInfo.Width = rectPieceFrame.Width;
                }
                else
                {
                    rectCaptureInfo.X = (rectPieceFrame.X + (rectPieceFrame.Width / 2)) - (sizeCaptureInfo.Width / 2);
                }
                if (m_PrintParam.BasicInfoPrint)
                {
                    if (!string.IsNullOrEmpty(photoInfo.cameraName))
                    {
                        rectCaptureInfo.Y = rectCameraName.Y + rectCameraName.Height;
                    }
                    else
                    {
                        rectCaptureInfo.Y = rct.Y + rct.Height;
                    }
                }
                else
                {
                    rectCaptureInfo.Y = (rectPieceFrame.Y + rectPieceFrame.Height) + m_PrintParam.PenWidth;
                }
                e.Graphics.DrawString(outputTextCaptureInfo, m_PrintParam.InfoPrintFont, brushPrintInfoFont, rectCaptureInfo);
            }
        }

        /// <summary>
        /// 各情報を枠の外の右下に印刷する
        /// </summary>
        /// <param name="photoInfo">画像に関する各表示情報</param>
        /// <param name="outputTextFileNameDate">印刷対象のファイル名</param>
        /// <param name="sizeTextFileNameDate">印刷対象のファイル名の大きさ</param>
        /// <param name="sizeCameraName">印刷対象の撮影カメラ名の大きさ</param>
        /// <param name="outputTextCaptureInfo">印刷対象の撮影情報</param>
        /// <param name="sizeCaptureInfo">印刷対象の撮影情報の大きさ</param>
        /// <param name="brushPrintInfoFont">枠の外の情報印刷文字色情報</param>
        /// <param name="rectPieceFrame">枠一個分の情報</param>
        /// <param name="e">イベントを捕捉するのに必要なイベント情報を保持しているオブジェクト</param>
        public void drawInformationLowerRightOut(PhotoInfo photoInfo,
            string outputTextFileNameDate, SizeF sizeTextFileNameDate, SizeF sizeCameraName, string outputTextCaptureInfo, SizeF sizeCaptureInfo,
            SolidBrush brushPrintInfoFont,
            RectangleF rectPieceFrame, PrintPageEventArgs e)
        {
            // Same downward stacking as the other outside variants, with each line's right edge on
            // the frame's right edge when the line fits.
            RectangleF rct = new RectangleF(0, 0, sizeTextFileNameDate.Width, sizeTextFileNameDate.Height);
            RectangleF rectCameraName = new RectangleF(0, 0, sizeCameraName.Width, sizeCameraName.Height);
            if (m_PrintParam.BasicInfoPrint)
            {
                if (rectPieceFrame.Width < sizeTextFileNameDate.Width)
                {
                    rct.X = rectPieceFrame.X;
                    rct.Width = rectPieceFrame.Width;
                }
                else
                {
                    // Right alignment: frame X 100, width 400 and text width 150 give X 350.
                    rct.X = (rectPieceFrame.X + rectPieceFrame.Width) - sizeTextFileNameDate.Width;
                }
                rct.Y = (rectPieceFrame.Y + rectPieceFrame.Height) + m_PrintParam.PenWidth;
                e.Graphics.DrawString(outputTextFileNameDate, m_PrintParam.InfoPrintFont, brushPrintInfoFont, rct);
                if (!string.IsNullOrEmpty(photoInfo.cameraName))
                {
                    if (rectPieceFrame.Width < sizeCameraName.Width)
                    {
                        rectCameraName.X = rectPieceFrame.X;
                        rectCameraName.Width = rectPieceFrame.Width;
                    }
                    else
                    {
                        rectCameraName.X = (rectPieceFrame.X + rectPieceFrame.Width) - rectCameraName.Width;
                    }
                    rectCameraName.Y = rct.Y + rct.Height;
                    e.Graphics.DrawString(photoInfo.cameraName, m_PrintParam.InfoPrintFont, brushPrintInfoFont, rectCameraName);
                }
            }
            // The capture line is right-aligned the same way under the last line drawn;
            // drawInformationAuto picks this method when the text fits below the frame.
            if (m_PrintParam.CaptureInfoPrint && !string.IsNullOrEmpty(outputTextCaptureInfo))
            {
                RectangleF rectCaptureInfo = new RectangleF(0, 0, sizeCaptureInfo.Width, sizeCaptureInfo.Height);
                if (rectPieceFrame.Width < sizeCaptureInfo.Width)
                {
                    rectCaptureInfo.X = rectPieceFrame.X;
                    rectCaptureInfo.Width = rectPieceFrame.Width;
                }
                else
                {
                    rectCaptureInfo.X = (rectPieceFrame.X + rectPieceFrame.Width) - rectCaptureInfo.Width;
                }
                if (m_PrintParam.BasicInfoPrint)
                {
                    if (!string.IsNullOrEmpty(photoInfo.cameraName))
                    {
                        rectCaptureInfo.Y = rectCameraName.Y + rectCameraName.Height;
                    }
                    else
                    {
                        rectCaptureInfo.Y = rct.Y + rct.Height;
                    }
                }
                else
                {
                    rectCaptureInfo.Y = (rectPieceFrame.Y + rectPieceFrame.Height) + m_PrintParam.PenWidth;
                }
                e.Graphics.DrawString(outputTextCaptureInfo, m_PrintParam.InfoPrintFont, brushPrintInfoFont, rectCaptureInfo);
            }
        }

        /// <summary>
        /// 各情報を枠の中の左下に印刷する
        /// </summary>
        /// <param name="photoInfo">画像に関する各表示情報</param>
        /// <param name="outputTextFileNameDate">印刷対象のファイル名</param>
        /// <param name="sizeTextFileNameDate">印刷対象のファイル名の大きさ</param>
        /// <param name="sizeCameraName">印刷対象の撮影カメラ名の大きさ</param>
        /// <param name="outputTextCaptureInfo">印刷対象の撮影情報</param>
        /// <param name="sizeCaptureInfo">印刷対象の撮影情報の大きさ</param>
        /// <param name="brushPrintInfoFont">枠の外の情報印刷文字色情報</param>
        /// <param name="rectPieceFrame">枠一個分の情報</param>
        /// <param name="e">イベントを捕捉するのに必要なイベント情報を保持しているオブジェクト</param>
        public void drawInformationLowerLeftIn(PhotoInfo photoInfo,
            string outputTextFileNameDate, SizeF sizeTextFileNameDate, SizeF sizeCameraName, string outputTextCaptureInfo, SizeF sizeCaptureInfo,
            SolidBrush brushPrintInfoFont,
            RectangleF rectPieceFrame, PrintPageEventArgs e)
        {
            // Inside variants stack upward from the frame's bottom edge: capture details lowest,
            // then the camera name, then the file name and date on top.
            RectangleF rct = new RectangleF(0, 0, sizeTextFileNameDate.Width, sizeTextFileNameDate.Height);
            RectangleF rectCameraName = new RectangleF(0, 0, sizeCameraName.Width, sizeCameraName.Height);

            // When capture details are present they are placed first, with their bottom two pen
            // widths above the frame's bottom, and the other lines are stacked on top of them.
            if (m_PrintParam.CaptureInfoPrint && !string.IsNullOrEmpty(outputTextCaptureInfo))
            {
                RectangleF rectCaptureInfo = new RectangleF(0, 0, sizeCaptureInfo.Width, sizeCaptureInfo.Height);
                rectCaptureInfo.X = rectPieceFrame.X;
                if (rectPieceFrame.Width < sizeCaptureInfo.Width)
                {
                    // Clipped widths inside the frame lose two pen widths, one for each side.
                    rectCaptureInfo.Width = rectPieceFrame.Width - (m_PrintParam.PenWidth * 2);
                }
                rectCaptureInfo.Y = (rectPieceFrame.Y + rectPieceFrame.Height) - (m_PrintParam.PenWidth * 2) - sizeCaptureInfo.Height;
                e.Graphics.DrawString(outputTextCaptureInfo, m_PrintParam.InfoPrintFont, brushPrintInfoFont, rectCaptureInfo);
                if (m_PrintParam.BasicInfoPrint)
                {
                    if (!string.IsNullOrEmpty(photoInfo.cameraName))
                    {
                        // Basic lines inside the frame are inset one pen width from its left edge.
                        rectCameraName.X = rectPieceFrame.X + m_PrintParam.PenWidth;
                        if (rectPieceFrame.Width < sizeCameraName.Width)
                        {
                            rectCameraName.Width = rectPieceFrame.Width - (m_PrintParam.PenWidth * 2);
                        }
                        // Each line's top is the line below's top minus its own height, so the
                        // lines touch without a gap.
                        rectCameraName.Y = rectCaptureInfo.Y - rectCameraName.Height;
                        e.Graphics.DrawString(photoInfo.cameraName, m_PrintParam.InfoPrintFont, brushPrintInfoFont, rectCameraName);
                        rct.X = rectPieceFrame.X + m_PrintParam.PenWidth;
                        if (rectPieceFrame.Width < rct.Width)
                        {
                            rct.Width = rectPieceFrame.Width - (m_PrintParam.PenWidth * 2);
                        }
                        rct.Y = rectCameraName.Y - rct.Height;
                        e.Graphics.DrawString(outputTextFileNameDate, m_PrintParam.InfoPrintFont, brushPrintInfoFont, rct);
                    }
                    else
                    {
                        rct.X = rectPieceFrame.X + m_PrintParam.PenWidth;
                        if (rectPieceFrame.Width < rct.Width)
                        {
                            rct.Width = rectPieceFrame.Width - (m_PrintParam.PenWidth * 2);
                        }
                        rct.Y = rectCaptureInfo.Y - rct.Height;
                        e.Graphics.DrawString(outputTextFileNameDate, m_PrintParam.InfoPrintFont, brushPrintInfoFont, rct);
                    }
                }
            }
            else
            {
                // Without capture details the lowest basic line sits directly on the frame's
                // bottom edge.
                if (m_PrintParam.BasicInfoPrint)
                {
                    if (!string.IsNullOrEmpty(photoInfo.cameraName))
                    {
                        rectCameraName.X = rectPieceFrame.X + m_PrintParam.PenWidth;
                        if (rectPieceFrame.Width < rectCameraName.Width)
                        {
                            rectCameraName.Width = rectPieceFrame.Width - (m_PrintParam.PenWidth * 2);
                        }
                        rectCameraName.Y = (rectPieceFrame.Y + rectPieceFrame.Height) - rectCameraName.Height;
                        e.Graphics.DrawString(photoInfo.cameraName, m_PrintParam.InfoPrintFont, brushPrintInfoFont, rectCameraName);
                        rct.X = rectPieceFrame.X + m_PrintParam.PenWidth;
                        if (rectPieceFrame.Width < rct.Width)
                        {
                            rct.Width = rectPieceFrame.Width - (m_PrintParam.PenWidth * 2);
                        }
                        rct.Y = rectCameraName.Y - rct.Height;
                        e.Graphics.DrawString(outputTextFileNameDate, m_PrintParam.InfoPrintFont, brushPrintInfoFont, rct);
                    }
                    else
                    {
                        rct.X = rectPieceFrame.X + m_PrintParam.PenWidth;
                        if (rectPieceFrame.Width < sizeTextFileNameDate.Width)
                        {
                            rct.Width = rectPieceFrame.Width;
                        }
                        rct.Y = (rectPieceFrame.Y + rectPieceFrame.Height) - rct.Height;
                        e.Graphics.DrawString(outputTextFileNameDate, m_PrintParam.InfoPrintFont, brushPrintInfoFont, rct);
                    }
                }
            }
        }

        /// <summary>
        /// 各情報を枠の中の下中央に印刷する
        /// </summary>
        /// <param name="photoInfo">画像に関する各表示情報</param>
        /// <param name="outputTextFileNameDate">印刷対象のファイル名</param>
        /// <param name="sizeTextFileNameDate">印刷対象のファイル名の大きさ</param>
        /// <param name="sizeCameraName">印刷対象の撮影カメラ名の大きさ</param>
        /// <param name="outputTextCaptureInfo">印刷対象の撮影情報</param>
        /// <param name="sizeCaptureInfo">印刷対象の撮影情報の大きさ</param>
        /// <param name="brushPrintInfoFont">枠の外の情報印刷文字色情報</param>
        /// <param name="rectPieceFrame">枠一個分の情報</param>
        /// <param name="e">イベントを捕捉するのに必要なイベント情報を保持しているオブジェクト</param>
        public void drawInformationLowerCenterIn(PhotoInfo photoInfo,
            string outputTextFileNameDate, SizeF sizeTextFileNameDate, SizeF sizeCameraName, string outputTextCaptureInfo, SizeF sizeCaptureInfo,
            SolidBrush brushPrintInfoFont,
            RectangleF rectPieceFrame, PrintPageEventArgs e)
        {
            // Same upward stacking as the lower-left inside variant, with each line centred when
            // it fits. A line that does not fit is left-aligned and cut to the frame width less
            // two pen widths.
            RectangleF rct = new RectangleF(0, 0, sizeTextFileNameDate.Width, sizeTextFileNameDate.Height);
            RectangleF rectCameraName = new RectangleF(0, 0, sizeCameraName.Width, sizeCameraName.Height);

            if (m_PrintParam.CaptureInfoPrint && !string.IsNullOrEmpty(outputTextCaptureInfo))
            {
                RectangleF rectCaptureInfo = new RectangleF(0, 0, sizeCaptureInfo.Width, sizeCaptureInfo.Height);
                if (rectPieceFrame.Width < sizeCaptureInfo.Width)
                {
                    rectCaptureInfo.X = rectPieceFrame.X;
                    rectCaptureInfo.Width = rectPieceFrame.Width - (m_PrintParam.PenWidth * 2);
                }
                else
                {
                    rectCaptureInfo.X = (rectPieceFrame.X + (rectPieceFrame.Width / 2)) - (sizeCaptureInfo.Width / 2);
                }
                // Top of the capture line: frame Y 100, height 300, pen 0.1 and text height 12
                // give 100 + 300 - 0.2 - 12 = 387.8.
                rectCaptureInfo.Y = (rectPieceFrame.Y + rectPieceFrame.Height) - (m_PrintParam.PenWidth * 2) - sizeCaptureInfo.Height;
                e.Graphics.DrawString(outputTextCaptureInfo, m_PrintParam.InfoPrintFont, brushPrintInfoFont, rectCaptureInfo);
                if (m_PrintParam.BasicInfoPrint)
                {
                    if (!string.IsNullOrEmpty(photoInfo.cameraName))
                    {
                        if (rectPieceFrame.Width < sizeCameraName.Width)
                        {
                            rectCameraName.X = rectPieceFrame.X;
                            rectCameraName.Width = rectPieceFrame.Width - (m_PrintParam.PenWidth * 2);
                        }
                        else
                        {
                            rectCameraName.X = (rectPieceFrame.X + (rectPieceFrame.Width / 2)) - (sizeCameraName.Width / 2);
                        }
                        rectCameraName.Y = rectCaptureInfo.Y - rectCameraName.Height;
                        e.Graphics.DrawString(photoInfo.cameraName, m_PrintParam.InfoPrintFont, brushPrintInfoFont, rectCameraName);
                        if (rectPieceFrame.Width < sizeTextFileNameDate.Width)
                        {
                            rct.X = rectPieceFrame.X;
                            rct.Width = rectPieceFrame.Width - (m_PrintParam.PenWidth * 2);
                        }
                        else
                        {
                            rct.X = (rectPieceFrame.X + (rectPieceFrame.Width / 2)) - (sizeTextFileNameDate.Width / 2);
                        }
                        rct.Y = rectCameraName.Y - rct.Height;
                        e.Graphics.DrawString(outputTextFileNameDate, m_PrintParam.InfoPrintFont, brushPrintInfoFont, rct);
                    }
                    else
                    {
                        if (rectPieceFrame.Width < sizeTextFileNameDate.Width)
                        {
                            rct.X = rectPieceFrame.X;
                            rct.Width = rectPieceFrame.Width - (m_PrintParam.PenWidth * 2);
                        }
                        else
                        {
                            rct.X = (rectPieceFrame.X + (rectPieceFrame.Width / 2)) - (sizeTextFileNameDate.Width / 2);
                        }
                        rct.Y = rectCaptureInfo.Y - rct.Height;
                        e.Graphics.DrawString(outputTextFileNameDate, m_PrintParam.InfoPrintFont, brushPrintInfoFont, rct);
                    }
                }
            }
            else
            {
                // Without capture details the basic lines stack upward from the frame's bottom
                // edge itself.
                if (m_PrintParam.BasicInfoPrint)
                {
                    if (!string.IsNullOrEmpty(photoInfo.cameraName))
                    {
                        if (rectPieceFrame.Width < sizeCameraName.Width)
                        {
                            rectCameraName.X = rectPieceFrame.X;
                            rectCameraName.Width = rectPieceFrame.Width - (m_PrintParam.PenWidth * 2);
                        }
                        else
                        {
                            rectCameraName.X = (rectPieceFrame.X + (rectPieceFrame.Width / 2)) - (sizeCameraName.Width / 2);
                        }
                        rectCameraName.Y = (rectPieceFrame.Y + rectPieceFrame.Height) - rectCameraName.Height;
                        e.Graphics.DrawString(photoInfo.cameraName, m_PrintParam.InfoPrintFont, brushPrintInfoFont, rectCameraName);
                        if (rectPieceFrame.Width < sizeTextFileNameDate.Width)
                        {
                            rct.X = rectPieceFrame.X;
                            rct.Width = rectPieceFrame.Width - (m_PrintParam.PenWidth * 2);
                        }
                        else
                        {
                            rct.X = (rectPieceFrame.X + (rectPieceFrame.Width / 2)) - (sizeTextFileNameDate.Width / 2);
                        }
                        rct.Y = rectCameraName.Y - rct.Height;
                        e.Graphics.DrawString(outputTextFileNameDate, m_PrintParam.InfoPrintFont, brushPrintInfoFont, rct);
                    }
                    else
                    {
                        if (rectPieceFrame.Width < sizeTextFileNameDate.Width)
                        {
                            rct.X = rectPieceFrame.X;
                            rct.Width = rectPieceFrame.Width - (m_PrintParam.PenWidth * 2);
                        }
                        else
                        {
                            rct.X = (rectPieceFrame.X + (rectPieceFrame.Width / 2)) - (sizeTextFileNameDate.Width / 2);
                        }
                        rct.Y = (rectPieceFrame.Y + rectPieceFrame.Height) - rct.Height;
                        e.Graphics.DrawString(outputTextFileNameDate, m_PrintParam.InfoPrintFont, brushPrintInfoFont, rct);
                    }
                }
            }
        }

        /// <summary>
        /// 各情報を枠の中の右下に印刷する
        /// </summary>
        /// <param name="photoInfo">画像に関する各表示情報</param>
        /// <param name="outputTextFileNameDate">印刷対象のファイル名</param>
        /// <param name="sizeTextFileNameDate">印刷対象のファイル名の大きさ</param>
        /// <param name="sizeCameraName">印刷対象の撮影カメラ名の大きさ</param>
        /// <param name="outputTextCaptureInfo">印刷対象の撮影情報</param>
        /// <param name="sizeCaptureInfo">印刷対象の撮影情報の大きさ</param>
        /// <param name="brushPrintInfoFont">枠の外の情報印刷文字色情報</param>
        /// <param name="rectPieceFrame">枠一個分の情報</param>
        /// <param name="e">イベントを捕捉するのに必要なイベント情報を保持しているオブジェクト</param>
        public void drawInformationLowerRightIn(PhotoInfo photoInfo,
            string outputTextFileNameDate, SizeF sizeTextFileNameDate, SizeF sizeCameraName, string outputTextCaptureInfo, SizeF sizeCaptureInfo,
            SolidBrush brushPrintInfoFont,
            RectangleF rectPieceFrame, PrintPageEventArgs e)
        {
            // Same upward stacking with right alignment; drawInformationAuto picks this method
            // when the text does not fit below the frame.
            RectangleF rct = new RectangleF(0, 0, sizeTextFileNameDate.Width, sizeTextFileNameDate.Height);
            RectangleF rectCameraName = new RectangleF(0, 0, sizeCameraName.Width, sizeCameraName.Height);

            if (m_PrintParam.CaptureInfoPrint && !string.IsNullOrEmpty(outputTextCaptureInfo))
            {
                RectangleF rectCaptureInfo = new RectangleF(0, 0, sizeCaptureInfo.Width, sizeCaptureInfo.Height);
                if (rectPieceFrame.Width < sizeCaptureInfo.Width)
                {
                    rectCaptureInfo.X = rectPieceFrame.X;
                    rectCaptureInfo.Width = rectPieceFrame.Width - (m_PrintParam.PenWidth * 2);
                }
                else
                {
                    // Right alignment inside the frame: frame X 100, width 400 and text width 150
                    // give X 350.
                    rectCaptureInfo.X = (rectPieceFrame.X + rectPieceFrame.Width) - rectCaptureInfo.Width;
                }
                rectCaptureInfo.Y = (rectPieceFrame.Y + rectPieceFrame.Height) - (m_PrintParam.PenWidth * 2) - sizeCaptureInfo.Height;
                e.Graphics.DrawString(outputTextCaptureInfo, m_PrintParam.InfoPrintFont, brushPrintInfoFont, rectCaptureInfo);
                if (m_PrintParam.BasicInfoPrint)
                {
                    if (!string.IsNullOrEmpty(photoInfo.cameraName))
                    {
                        if (rectPieceFrame.Width < sizeCameraName.Width)
                        {
                            rectCameraName.X = rectPieceFrame.X;
                            rectCameraName.Width = rectPieceFrame.Width - (m_PrintParam.PenWidth * 2);
                        }
                        else
                        {
                            rectCameraName.X = (rectPieceFrame.X + rectPieceFrame.Width) - rectCameraName.Width;
                        }
                        rectCameraName.Y = rectCaptureInfo.Y - rectCameraName.Height;
                        e.Graphics.DrawString(photoInfo.cameraName, m_PrintParam.InfoPrintFont, brushPrintInfoFont, rectCameraName);
                        if (rectPieceFrame.Width < rct.Width)
                        {
                            rct.X = rectPieceFrame.X;
                            rct.Width = rectPieceFrame.Width - (m_PrintParam.PenWidth * 2);
                        }
                        else
                        {
                            rct.X = (rectPieceFrame.X + rectPieceFrame.Width) - rct.Width;
                        }
                        rct.Y = rectCameraName.Y - rct.Height;
                        e.Graphics.DrawString(outputTextFileNameDate, m_PrintParam.InfoPrintFont, brushPrintInfoFont, rct);
                    }
                    else
                    {
                        if (rectPieceFrame.Width < rct.Width)
                        {
                            rct.X = rectPieceFrame.X;
                            rct.Width = rectPieceFrame.Width - (m_PrintParam.PenWidth * 2);
                        }
                        else
                        {
                            rct.X = (rectPieceFrame.X + rectPieceFrame.Width) - rct.Width;
                        }
                        rct.Y = rectCaptureInfo.Y - rct.Height;
                        e.Graphics.DrawString(outputTextFileNameDate, m_PrintParam.InfoPrintFont, brushPrintInfoFont, rct);
                    }
                }
            }
            else
            {
                // Without capture details the camera name, if any, sits on the bottom edge, and
                // the file name line sits above it or on the edge itself.
                if (m_PrintParam.BasicInfoPrint)
                {
                    if (!string.IsNullOrEmpty(photoInfo.cameraName))
                    {
                        if (rectPieceFrame.Width < sizeCameraName.Width)
                        {
                            rectCameraName.X = rectPieceFrame.X;
                            rectCameraName.Width = rectPieceFrame.Width - (m_PrintParam.PenWidth * 2);
                        }
                        else
                        {
                            rectCameraName.X = (rectPieceFrame.X + rectPieceFrame.Width) - rectCameraName.Width;
                        }
                        rectCameraName.Y = (rectPieceFrame.Y + rectPieceFrame.Height) - rectCameraName.Height;
                        e.Graphics.DrawString(photoInfo.cameraName, m_PrintParam.InfoPrintFont, brushPrintInfoFont, rectCameraName);
                        if (rectPieceFrame.Width < sizeTextFileNameDate.Width)
                        {
                            rct.X = rectPieceFrame.X;
                            rct.Width = rectPieceFrame.Width - (m_PrintParam.PenWidth * 2);
                        }
                        else
                        {
                            rct.X = (rectPieceFrame.X + rectPieceFrame.Width) - rct.Width;
                        }
                        rct.Y = rectCameraName.Y - rct.Height;
                        e.Graphics.DrawString(outputTextFileNameDate, m_PrintParam.InfoPrintFont, brushPrintInfoFont, rct);
                    }
                    else
                    {
                        if (rectPieceFrame.Width < sizeTextFileNameDate.Width)
                        {
                            rct.X = rectPieceFrame.X;
                            rct.Width = rectPieceFrame.Width - (m_PrintParam.PenWidth * 2);
                        }
                        else
                        {
                            rct.X = (rectPieceFrame.X + rectPieceFrame.Width) - rct.Width;
                        }
                        rct.Y = (rectPieceFrame.Y + rectPieceFrame.Height) - rct.Height;
                        e.Graphics.DrawString(outputTextFileNameDate, m_PrintParam.InfoPrintFont, brushPrintInfoFont, rct);
                    }
                }
            }
        }

        #endregion

        #region 非公開メソッド

        /// <summary>
        /// Builds one draggable preview box for a frame and draws a scaled copy of the image into
        /// its picture box. It then adds the box to the dialog and records it in
        /// m_listDraggablePictBox; any in-place rotation of the image is undone after the copy is
        /// drawn.
        /// </summary>
        private void setDraggablePictBox(int index, RectangleF tmpFrameRect, SizeF PieceFrameSize,Image img)
        {
            // The box is numbered by its position over all pages with the same formula as
            // drawImageInPiece: frame 1 on page 2 with 4 frames per page gives 5.
            CtmDraggablePictBox DraggablePictBox = new CtmDraggablePictBox(index + ((m_PrintParam.CurrentPageNumber - 1) * m_PrintParam.Piece.Total));
            // In fit-in mode the box covers the preview page inside the grey border rather than
            // the frame.
            if (m_PrintParam.Piece.PrintSize == InfoPrintSize.PrintSize_FitIn)
            {
                Single printCtlGreyMarginW = 0;
                Single printCtlGreyMarginH = 0;
                getPrintCtlGreyMargin(out printCtlGreyMarginW, out printCtlGreyMarginH);
                Point ptPictBoxLocation = new Point(m_PrintReviewDlg.ppcPrintReview.Location.X + (int)printCtlGreyMarginW,
                                                                                        m_PrintReviewDlg.ppcPrintReview.Location.Y + (int)printCtlGreyMarginH);
                DraggablePictBox.Size = new Size(m_PrintReviewDlg.ppcPrintReview.Size.Width - ((int)printCtlGreyMarginW * 2),
                                                                                    m_PrintReviewDlg.ppcPrintReview.Size.Height - ((int)printCtlGreyMarginH * 2));
                DraggablePictBox.Location = ptPictBoxLocation;
            }
            else
            {
                // Otherwise the box takes the frame's preview rectangle, truncated to whole
                // pixels.
                DraggablePictBox.Size = new Size((int)tmpFrameRect.Size.Width, (int)tmpFrameRect.Size.Height);
                DraggablePictBox.Location = new Point((int)tmpFrameRect.Location.X, (int)tmpFrameRect.Location.Y);
            }

            //画像と枠との縦横で大きい方にあわせて表示する（回転あり）
            bool bAutoRotateResult = false;
            // Without auto crop the test uses the box's shape, and with auto crop the full frame
            // size; a square shape or square image never rotates. The Rotate90 here is undone by
            // Rotate270 after drawing.
            if (m_PrintParam.AutoRotate)
            {
                if (((false == m_PrintParam.AutoCrop) && (((DraggablePictBox.Size.Width > DraggablePictBox.Size.Height) && (img.Width < img.Height))
                    || ((DraggablePictBox.Size.Width < DraggablePictBox.Size.Height) && (img.Width > img.Height))))
                    ||
                    ((true == m_PrintParam.AutoCrop) && (((PieceFrameSize.Width > PieceFrameSize.Height) && (img.Width < img.Height))
                        || ((PieceFrameSize.Width < PieceFrameSize.Height) && (img.Width > img.Height)))))
                {
                    img.RotateFlip(RotateFlipType.Rotate90FlipNone);
                    bAutoRotateResult = true;
                }
            }

            // The aspect ratios (width over height) of the box and of the image decide which side
            // is kept.
            float prtFitWH = (float)DraggablePictBox.Size.Width / DraggablePictBox.Size.Height;
            float picFitWH = (float)img.Width / img.Height;
            int resizeW = DraggablePictBox.Size.Width;
            int resizeH = DraggablePictBox.Size.Height;
            // Auto crop scales the image to cover the box: a box of 200 by 100 (ratio 2) and a
            // square image (ratio 1) give a 200 by 200 picture, larger than the box.
            if (m_PrintParam.AutoCrop)
            {
                if (prtFitWH > picFitWH)
                {
                    resizeH = (int)Math.Round((double)(resizeW / picFitWH));
                }
                else
                {
                    resizeW = (int)Math.Round((double)(resizeH * picFitWH));
                }
            }
            else
            {
                // Without auto crop the image is scaled to fit inside the box, and the box shrinks
                // to it, moving by half the removed size to stay centred. The same 200 by 100 box
                // becomes 100 by 100 and moves 50 to the right.
                int orgW = DraggablePictBox.Size.Width;
                int orgH = DraggablePictBox.Size.Height;
                Point ptOrg = DraggablePictBox.Location;
                if (prtFitWH > picFitWH)
                {
                    resizeW = (int)Math.Round((double)(resizeH * picFitWH));
                }
                else
                {
                    resizeH = (int)Math.Round((double)(resizeW / picFitWH));
                }
                DraggablePictBox.Size = new Size(resizeW, resizeH);
                DraggablePictBox.Location = new Point(DraggablePictBox.Location.X + ((orgW - resizeW) / 2), DraggablePictBox.Location.Y + ((orgH - resizeH) / 2));
            }
            // The scaled size is recorded on the box.
            DraggablePictBox.m_iResizeWidth = resizeW;
            DraggablePictBox.m_iResizeHeight = resizeH;
            // The picture box is sized in AutoSize mode and switched to CenterImage once the
            // bitmap is set.
            DraggablePictBox.pictureBox1.SizeMode = PictureBoxSizeMode.AutoSize;
            DraggablePictBox.pictureBox1.Size = new Size(resizeW, resizeH);
            
            // A new bitmap of the scaled size with a white background receives the image, drawn
            // with high-quality bicubic interpolation. The graphics object is disposed after
            // drawing; the bitmap stays with the picture box.
            Bitmap tmpBmp = new Bitmap(resizeW,resizeH);
            Graphics g = System.Drawing.Graphics.FromImage(tmpBmp);
            g.FillRectangle(new System.Drawing.SolidBrush(System.Drawing.Color.White), 0, 0, resizeW, resizeH); //背景を白くする
            g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
            g.DrawImage(img, 0, 0, resizeW, resizeH);
            g.Dispose();
            
            DraggablePictBox.pictureBox1.Image =tmpBmp;
            DraggablePictBox.pictureBox1.SizeMode = PictureBoxSizeMode.CenterImage;

            if (bAutoRotateResult)
            {
                img.RotateFlip(RotateFlipType.Rotate270FlipNone);
            }
            // The picture box is centred in the box. Under auto crop it is larger than the box, so
            // its location is negative and the box shows its middle. The starting location is kept
            // in m_origPictBoxLocation.
            DraggablePictBox.pictureBox1.Location = new Point((DraggablePictBox.Width - DraggablePictBox.pictureBox1.Width) / 2, (DraggablePictBox.Height - DraggablePictBox.pictureBox1.Height) / 2);
            DraggablePictBox.m_origPictBoxLocation = DraggablePictBox.pictureBox1.Location;

            // The box is added to the dialog and brought in front of the preview control. It is
            // then appended to the list that drawImageInPiece reads on the printer path.
            m_PrintReviewDlg.Controls.Add(DraggablePictBox);
            DraggablePictBox.BringToFront();

            m_listDraggablePictBox.Add(DraggablePictBox);
        }

        /// <summary>
        /// 自動トリミング印刷位置を画像の中央に戻す
        /// </summary>
        private void resetCropPos(int index, RectangleF tmpFrameRect, int imgWidth, int imgHeight, out Point updateLocation)
        {
            // Repeats the geometry of setDraggablePictBox without an image or rotation, to find
            // where the picture box would start when centred. The box created here serves only
            // this calculation and is not added to the dialog.
            CtmDraggablePictBox DraggablePictBox = new CtmDraggablePictBox(index);
            if (m_PrintParam.Piece.PrintSize == InfoPrintSize.PrintSize_FitIn)
            {
                Single printCtlGreyMarginW = 0;
                Single printCtlGreyMarginH = 0;
                getPrintCtlGreyMargin(out printCtlGreyMarginW, out printCtlGreyMarginH);
                Point ptPictBoxLocation = new Point(m_PrintReviewDlg.ppcPrintReview.Location.X + (int)printCtlGreyMarginW,
                                                                                        m_PrintReviewDlg.ppcPrintReview.Location.Y + (int)printCtlGreyMarginH);
                DraggablePictBox.Size = new Size(m_PrintReviewDlg.ppcPrintReview.Size.Width - ((int)printCtlGreyMarginW * 2),
                                                                                    m_PrintReviewDlg.ppcPrintReview.Size.Height - ((int)printCtlGreyMarginH * 2));
                DraggablePictBox.Location = ptPictBoxLocation;
            }
            else
            {
                DraggablePictBox.Size = new Size((int)tmpFrameRect.Size.Width, (int)tmpFrameRect.Size.Height);
                DraggablePictBox.Location = new Point((int)tmpFrameRect.Location.X, (int)tmpFrameRect.Location.Y);
            }

            bool bAutoRotateResult = false;

            float prtFitWH = (float)DraggablePictBox.Size.Width / DraggablePictBox.Size.Height;
            // Uses the image dimensions as passed, which on the printer path already reflect any
            // rotation done in drawImageInPiece.
            float picFitWH = (float)imgWidth / imgHeight;
            int resizeW = DraggablePictBox.Size.Width;
            int resizeH = DraggablePictBox.Size.Height;
            // Same cover-or-fit sizing as in setDraggablePictBox.
            if (m_PrintParam.AutoCrop)
            {
                if (prtFitWH > picFitWH)
                {
                    resizeH = (int)Math.Round((double)(resizeW / picFitWH));
                }
                else
                {
                    resizeW = (int)Math.Round((double)(resizeH * picFitWH));
                }
            }
            else
            {
                int orgW = DraggablePictBox.Size.Width;
                int orgH = DraggablePictBox.Size.Height;
                Point ptOrg = DraggablePictBox.Location;
                if (prtFitWH > picFitWH)
                {
                    resizeW = (int)Math.Round((double)(resizeH * picFitWH));
                }
                else
                {
                    resizeH = (int)Math.Round((double)(resizeW / picFitWH));
                }
                DraggablePictBox.Size = new Size(resizeW, resizeH);
                DraggablePictBox.Location = new Point(DraggablePictBox.Location.X + ((orgW - resizeW) / 2), DraggablePictBox.Location.Y + ((orgH - resizeH) / 2));
            }
            DraggablePictBox.m_iResizeWidth = resizeW;
            DraggablePictBox.m_iResizeHeight = resizeH;
            DraggablePictBox.pictureBox1.SizeMode = PictureBoxSizeMode.AutoSize;
            DraggablePictBox.pictureBox1.Size = new Size(resizeW, resizeH);
            DraggablePictBox.pictureBox1.SizeMode = PictureBoxSizeMode.CenterImage;

            DraggablePictBox.pictureBox1.Location = new Point((DraggablePictBox.Width - DraggablePictBox.pictureBox1.Width) / 2, (DraggablePictBox.Height - DraggablePictBox.pictureBox1.Height) / 2);
            DraggablePictBox.m_origPictBoxLocation = DraggablePictBox.pictureBox1.Location;

            // The centred picture box location becomes the stored crop location: a 200 by 100 box
            // with a 200 by 200 picture gives (0, -50).
            updateLocation = new Point(DraggablePictBox.pictureBox1.Location.X, DraggablePictBox.pictureBox1.Location.Y);
        }

        /// <summary>
        /// プリントプレビュー画面の背景（余白領域全体の値）
        /// </summary>
        /// <param name="allMarginW">横方向の余白</param>
        /// <param name="allMarginH">縦方向の余白</param>
        public void getPrintCtlGreyMargin(out Single allMarginW, out Single allMarginH)
        {
            PrintPreviewControl ppc = m_PrintReviewDlg.ppcPrintReview;
            Size printPageSize = new Size(0, 0);
            Size printCtlSize = new Size(0, 0);
            gePrintPaperAndClientSize(out printPageSize, out printCtlSize);
            // Half the space between the control bounds and the fixed client size, plus half of
            // the control's left and right Margin, in integer arithmetic. Bounds 300 wide, client
            // 247 and margins of 3 each give (300 - 247 + 6) / 2 = 29.
            Single topW = (ppc.Bounds.Width - printCtlSize.Width + ppc.Margin.Left + ppc.Margin.Right) / 2; //左右均等だからこれでOK
            Single topH = (ppc.Bounds.Height - printCtlSize.Height + ppc.Margin.Top + ppc.Margin.Bottom) / 2; //上下均等だからこれOK

            Single paperMarginW = 0;
            Single paperMarginH = 0;
            // The paper's own letterbox inside the client size is added on each axis.
            getPrintCtlGreyMarginFromPaper(out paperMarginW, out paperMarginH);
            topW = topW + paperMarginW;
            topH = topH + paperMarginH;

            // One more pixel is added on each axis.
            allMarginW = topW+1;
            allMarginH = topH+1;
        }

        /// <summary>
        /// 「プリント->プレビュー画面」＜＞「プリント実値」へ変換するのに必要な値確認（フレームと画像結果）
        /// </summary>
        public void getPrintCtlGreyMarginFromPaper(out Single paperMarginW, out Single paperMarginH)
        {
            Size printPageSize = new Size(0, 0);
            Size printCtlSize = new Size(0, 0);
            gePrintPaperAndClientSize(out printPageSize, out printCtlSize);

            paperMarginW = 0;
            paperMarginH = 0;
            // Compares the paper's aspect with the client size's aspect. The paper is fitted into
            // the client size, and the leftover space is split evenly on one axis only.
            float rw = (float)((float)printPageSize.Width / (float)printPageSize.Height);
            float rp = (float)((float)printCtlSize.Width / (float)printCtlSize.Height);
            
            // When the paper is relatively narrower, the full height is used and margins appear at
            // the sides.
            if (rw < rp)
            {
                float h = printCtlSize.Height;
                float wt = h * (float)((float)printPageSize.Width / (float)printPageSize.Height);
                paperMarginW = (printCtlSize.Width - wt) / 2;
            }
            else
            {
                // Example: paper of 850 by 1100 in the 247 by 356 client (ratios 0.77 and 0.69)
                // takes the full width. The height 247 * 1100 / 850, about 319.6, leaves (356 -
                // 319.6) / 2, about 18.2, at top and bottom.
                float w = printCtlSize.Width;
                float ht = w * (float)((float)printPageSize.Height / (float)printPageSize.Width);
                paperMarginH = (printCtlSize.Height - ht) / 2;
            }
        }

        /// <summary>
        /// 紙の実際サイズとアプリ内で持つサイズを把握する
        /// </summary>
        /// <param name="paperSize">用紙サイズ</param>
        /// <param name="clientSize">アプリ内で持つサイズ</param>
        private void gePrintPaperAndClientSize(out Size paperSize, out Size clientSize)
        {
            PrintPreviewControl ppc = m_PrintReviewDlg.ppcPrintReview;
            // Paper size comes from the document's default page settings, in the hundredths of an
            // inch that PaperSize reports, and is swapped below for landscape.
            paperSize = new Size(ppc.Document.DefaultPageSettings.PaperSize.Width, ppc.Document.DefaultPageSettings.PaperSize.Height);
            clientSize = new Size(CONTRL_CLIENT_SIZE_W,CONTRL_CLIENT_SIZE_H);
            // Landscape swaps both the paper size and the fixed client size, so every caller sees
            // them in the same orientation.
            if (ppc.Document.DefaultPageSettings.Landscape)
            {
                int iTempW = paperSize.Width;
                paperSize.Width = paperSize.Height;
                paperSize.Height = iTempW;
                iTempW = clientSize.Width;
                clientSize.Width = clientSize.Height;
                clientSize.Height = iTempW;
            }
        }
        #endregion
    }
}
