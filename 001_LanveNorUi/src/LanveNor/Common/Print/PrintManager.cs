/*
 * Works out the photo print sizes that fit the default printer's page and shows and prints the
 * pages through two renderers that share one PrintDocument. PrintReviewOutput draws the preview
 * and PrintOutput draws printer pages, each through its own OutputImageCreate and PrintParam.
 * PrintManager builds matching lists of frame sizes and info font sizes from the page bounds. Most
 * settings go only to the preview parameters, and print() copies them to the printer side just
 * before printing. Call initialize before any property or method that reaches a renderer, and
 * getPrintSizeList before PrintSize, getPageCount or getInfoPrintFontSize, since those index the
 * lists it fills.
 */
using LanveNor.Common;
using LanveNor.Common.Print;
using LanveNor.Manager.PreferenceManager;
using LanveNor.Ui.Common;
using LanveNor.Ui.Forms;
using LanveNor.Ui.UiParts;
using LanveNor.Ui.Utilities;
using LanveNor.Ui.View;

using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace LanveNor.Common.Print
{
    public class PrintManager
    {
        /// <summary>
        /// Text ID looked up in getPrintSizeList for the label of the last size entry, the
        /// fit-to-page frame.
        /// </summary>
        private const string TextID_PaperSizeAdjust = "E_STR_PRINTDLG_PS_SIZE_CB_MATCHPAPER";

        /// <summary>
        /// Static, so every PrintManager works on the same document. getLandscape,
        /// getPrintSizeMilli, getPrintSizeInch and getPrintSizeList create it when it is still
        /// null, and preview and print both attach their PrintPage handlers to it.
        /// </summary>
        private static PrintDocument m_defaultPrintDocument;
        private Point m_pointAutoCrop;
        /// <summary>
        /// Runs in step with m_listPrintPiece: entry i is the info font size in points for print
        /// size i. Both lists are cleared and refilled together.
        /// </summary>
        private List<int> m_listPrintInfoFontSize;
        /// <summary>
        /// Filled by getPrintSizeList with one frame per table size that fits the page, then one
        /// fit-to-page frame. Index i matches string i of the array that method returns.
        /// </summary>
        public List<Piece> m_listPrintPiece;
        private List<PhotoInfo> m_listPhotoInfo;
        private List<Image> m_listOriginImage;
        private PrintReviewOutput m_printReviewOutput;
        private PrintOutput m_printOutput;
        /// <summary>
        /// Scale for frame sizes built from the inch table. At the default 96 x 96, a 4 inch side
        /// becomes 384 units.
        /// </summary>
        private ResolutionDpi m_resolutionDpi;

        public PrintManager()
        {
            m_pointAutoCrop.X = 0;
            m_pointAutoCrop.Y = 0;
            m_listPrintPiece = null;
            m_listPrintInfoFontSize = null;
            m_listOriginImage = null;
            m_listPhotoInfo = null;
            m_printReviewOutput = null;
            m_printOutput = null;
            m_resolutionDpi.X = 96;
            m_resolutionDpi.Y = 96;
        }

        public static PrintDocument DefaultPrintDocument
        {
            get { return m_defaultPrintDocument; }
            set { m_defaultPrintDocument = value; }
        }

        /// <summary>
        /// The value is an index into the lists from getPrintSizeList. The setter selects that
        /// frame and, if an info font is set, replaces it with a font of the same family, style,
        /// unit and character set at that index's size. For example, the 8x10 row uses size 10.
        /// </summary>
        public int PrintSize
        {
            set
            {
                // Only the preview parameters change here; the printer parameters receive the
                // frame when print() copies them over.
                m_printReviewOutput.OutputImageCreate.m_PrintParam.Piece = m_listPrintPiece[value];
                if (m_printReviewOutput.OutputImageCreate.m_PrintParam.InfoPrintFont != null)
                {
                    Font font = new Font(m_printReviewOutput.OutputImageCreate.m_PrintParam.InfoPrintFont.FontFamily,
                                                m_listPrintInfoFontSize[value],
                                                m_printReviewOutput.OutputImageCreate.m_PrintParam.InfoPrintFont.Style,
                                                m_printReviewOutput.OutputImageCreate.m_PrintParam.InfoPrintFont.Unit,
                                                m_printReviewOutput.OutputImageCreate.m_PrintParam.InfoPrintFont.GdiCharSet,
                                                m_printReviewOutput.OutputImageCreate.m_PrintParam.InfoPrintFont.GdiVerticalFont);
                    m_printReviewOutput.OutputImageCreate.m_PrintParam.InfoPrintFont = font;
                }
                m_printReviewOutput.OutputImageCreate.m_PrintParam.PrintSizeIndex = value;
            }
        }

        public Size PrintFrameSize
        {
            // Frame dimensions are floats in ResolutionDpi units, or hundredths of an inch for the
            // fit-to-page entry, and are truncated toward zero here.
            get { return new Size((int)m_printReviewOutput.OutputImageCreate.m_PrintParam.Piece.Width,
                                    (int)m_printReviewOutput.OutputImageCreate.m_PrintParam.Piece.Height); }
        }

        public int PrintPageCount
        {
            set {
                // Writes both renderers and skips any that initialize has not created yet.
                if (m_printReviewOutput != null)
                {
                    m_printReviewOutput.OutputImageCreate.m_PrintParam.PrintPageCount = value;
                }
                if (m_printOutput != null)
                {
                    m_printOutput.OutputImageCreate.m_PrintParam.PrintPageCount = value;
                }
            }
        }

        public int PictCopyNumber
        {
            get {
                // Before initialize this reports 0 instead of the default copy count of 1 that
                // PrintParam starts with.
                if (m_printReviewOutput != null)
                {
                    return m_printReviewOutput.OutputImageCreate.m_PrintParam.PictCopyNumber;
                }
                else
                {
                    return 0;
                }
            }
            set {
                if (m_printReviewOutput != null)
                {
                    m_printReviewOutput.OutputImageCreate.m_PrintParam.PictCopyNumber = value;
                }
                if (m_printOutput != null)
                {
                    m_printOutput.OutputImageCreate.m_PrintParam.PictCopyNumber = value;
                }
            }
        }

        public List<Image> OriginImageList
        {
            get { return m_listOriginImage; }
            set
            {
                // Also stored locally, so the getter works before initialize. In each PrintParam
                // the setter also makes the output list the same list instance.
                m_listOriginImage = value;
                if (m_printReviewOutput != null)
                {
                    m_printReviewOutput.OutputImageCreate.m_PrintParam.OriginImageList = value;
                }
                if (m_printOutput != null)
                {
                    m_printOutput.OutputImageCreate.m_PrintParam.OriginImageList = value;
                }
            }
        }

        public List<PhotoInfo> PhotoInfoList
        {
            get { return m_listPhotoInfo; }
            set
            {
                m_listPhotoInfo = value;
                if (m_printReviewOutput != null)
                {
                    m_printReviewOutput.OutputImageCreate.m_PrintParam.PhotoInfoList = value;
                }
                if (m_printOutput != null)
                {
                    m_printOutput.OutputImageCreate.m_PrintParam.PhotoInfoList = value;
                }
            }
        }

        /// <summary>
        /// From here on, the accessors read and write only the preview parameters and need
        /// initialize to have run first. The printer side gets these values when print() copies
        /// them.
        /// </summary>
        public bool BasicInfoPrint
        {
            get { return m_printReviewOutput.OutputImageCreate.m_PrintParam.BasicInfoPrint; }
            set { m_printReviewOutput.OutputImageCreate.m_PrintParam.BasicInfoPrint = value; }
        }

        public bool CaptureInfoPrint
        {
            get { return m_printReviewOutput.OutputImageCreate.m_PrintParam.CaptureInfoPrint; }
            set { m_printReviewOutput.OutputImageCreate.m_PrintParam.CaptureInfoPrint = value; }
        }

        public Font InfoPrintFont
        {
            get { return m_printReviewOutput.OutputImageCreate.m_PrintParam.InfoPrintFont; }
            set { m_printReviewOutput.OutputImageCreate.m_PrintParam.InfoPrintFont = value; }
        }

        public int CurrentPageNumber
        {
            get { return m_printReviewOutput.OutputImageCreate.m_PrintParam.CurrentPageNumber; }
            set { m_printReviewOutput.OutputImageCreate.m_PrintParam.CurrentPageNumber = value; }
        }

        public bool AutoRotate
        {
            set { m_printReviewOutput.OutputImageCreate.m_PrintParam.AutoRotate = value; }
        }

        public bool AutoCrop
        {
            set { m_printReviewOutput.OutputImageCreate.m_PrintParam.AutoCrop = value; }
        }

        public bool LandScape {
            get { return m_printReviewOutput.OutputImageCreate.m_PrintParam.LandScape; }
            set { m_printReviewOutput.OutputImageCreate.m_PrintParam.LandScape = value; } 
        }

        public bool InfoPrint
        {
            get { return m_printReviewOutput.OutputImageCreate.m_PrintParam.InfoPrint; }
            set { m_printReviewOutput.OutputImageCreate.m_PrintParam.InfoPrint = value; }
        }

        public Color InfoPrintFontColor
        {
            get { return m_printReviewOutput.OutputImageCreate.m_PrintParam.InfoPrintFontColor; }
            set { m_printReviewOutput.OutputImageCreate.m_PrintParam.InfoPrintFontColor = value; }
        }

        public InfoPrintingPosition InfoPrintingPosition
        {
            get { return m_printReviewOutput.OutputImageCreate.m_PrintParam.InfoPrintingPosition; }
            set { m_printReviewOutput.OutputImageCreate.m_PrintParam.InfoPrintingPosition = value; }
        }

        public bool HeaderFooterPrint
        {
            get { return m_printReviewOutput.OutputImageCreate.m_PrintParam.HeaderFooterPrint; }
            set { m_printReviewOutput.OutputImageCreate.m_PrintParam.HeaderFooterPrint = value; }
        }

        public string HeaderFooterText
        {
            get { return m_printReviewOutput.OutputImageCreate.m_PrintParam.HeaderFooterText; }
            set { m_printReviewOutput.OutputImageCreate.m_PrintParam.HeaderFooterText = value; }
        }

        public HeaderFooterPosition HeaderFooterPosition
        {
            get { return m_printReviewOutput.OutputImageCreate.m_PrintParam.HeaderFooterPosition; }
            set { m_printReviewOutput.OutputImageCreate.m_PrintParam.HeaderFooterPosition = value; }
        }

        public Font HeaderFooterFont
        {
            get { return m_printReviewOutput.OutputImageCreate.m_PrintParam.HeaderFooterFont; }
            set { m_printReviewOutput.OutputImageCreate.m_PrintParam.HeaderFooterFont = value; }
        }

        public Color HeaderFooterFontColor
        {
            get { return m_printReviewOutput.OutputImageCreate.m_PrintParam.HeaderFooterFontColor; }
            set { m_printReviewOutput.OutputImageCreate.m_PrintParam.HeaderFooterFontColor = value; }
        }


        /// <summary>
        /// Frames per page for the size currently selected through PrintSize.
        /// </summary>
        public int PieceCount { get { return m_printReviewOutput.OutputImageCreate.m_PrintParam.Piece.Total; } }

        public ResolutionDpi ResolutionDpi
        {
            get { return m_resolutionDpi; }
            set { m_resolutionDpi = value; }
        }

        /// <summary>
        /// Creates empty size and font lists and both renderers. It returns false as soon as a
        /// renderer's initialize returns false, so m_printOutput can still be null in that case.
        /// </summary>
        public bool initialize(PrintReviewDialog dlg)
        {
            m_listPrintPiece = new List<Piece>();
            m_listPrintInfoFontSize = new List<int>();
            m_printReviewOutput = new PrintReviewOutput();
            if (!m_printReviewOutput.initialize(dlg))
            {
                return false;
            }

            m_printOutput = new PrintOutput();
            if(!m_printOutput.initialize(dlg))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Detaches only the preview handler. The printer handler is attached only for the length
        /// of print().
        /// </summary>
        public void end()
        {
            m_printReviewOutput.end();
        }

        /// <summary>
        /// Static and stateless. It copies the print-related fields of the item's photo data into a
        /// new PhotoInfo and maps fsTop onto iris.
        /// </summary>
        public static PhotoInfo getPhotoInfo(CtmListViewItem item)
        {
            PhotoInfo info = new PhotoInfo();
            FuncPotoInfoItemPrint tagInfo = FuncPhotoInfo.GetPrintInfo(item);

            info.filename = tagInfo.fileName;
            info.date = tagInfo.dateTime;
            info.cameraName = tagInfo.cameraName;
            info.shutterSpeed = tagInfo.shutterSpeed;
            info.iris = tagInfo.fsTop;
            info.sensitivity = tagInfo.isoSensitivity;
            info.exposureRevision = tagInfo.exposureRevision;
            info.focalLength = tagInfo.focalLength;

            tagInfo = null;

            return info;
        }

        /// <summary>
        /// Reads the orientation from the shared document's default page settings and creates that
        /// document on first use.
        /// </summary>
        public bool getLandscape()
        {
            if (m_defaultPrintDocument == null)
            {
                m_defaultPrintDocument = new PrintDocument();
            }
            return m_defaultPrintDocument.DefaultPageSettings.Landscape;
        }

        /// <summary>
        /// Returns the number of pages needed for the images at the chosen size. It then rebuilds
        /// the shared auto-crop target list with one Point(1,1) for every frame on every page.
        /// </summary>
        public int getPageCount(int imageCount, int pictCopyNumber, int printSizeIndex, bool isPictCopyChecked)
        {
            // Stays 1 when all images fit on one page or when there are no sizes or the index is
            // past the end.
            int pageCount = 1;
            if (0 < m_listPrintPiece.Count && printSizeIndex < m_listPrintPiece.Count)
            {
                int pieceCount = m_listPrintPiece[printSizeIndex].Total;
                // The test uses images times copies even when copy mode is off, so the page count
                // is only recomputed when that product exceeds the frames per page.
                if (m_listPrintPiece[printSizeIndex].Total < imageCount * pictCopyNumber)
                {
                    int nLastPageImageCount = 0;
                    // Example with 5 images, 2 copies and 4 frames per page: with copies on, 10/4
                    // = 2 remainder 2, giving 3 pages. With copies off, 5/4 = 1 remainder 1,
                    // giving 2 pages.
                    if (isPictCopyChecked)
                    {
                        // "1枚ずつ"ONの場合
                        pageCount = (imageCount * pictCopyNumber) / pieceCount;
                        nLastPageImageCount = (imageCount * pictCopyNumber) % pieceCount;
                    }
                    else
                    {
                        // "1枚ずつ"OFFの場合
                        pageCount = imageCount / pieceCount;
                        nLastPageImageCount = imageCount % pieceCount;
                    }
                    if (0 < nLastPageImageCount)
                    {
                        pageCount += 1;
                    }
                }
            }

            // The list is created lazily, then cleared and refilled, so the same instance is
            // reused across calls.
            if (m_printReviewOutput.OutputImageCreate.m_PrintParam.AutoCropTargetPieceList == null)
            {
                m_printReviewOutput.OutputImageCreate.m_PrintParam.AutoCropTargetPieceList = new List<Point>();
            }

            m_printReviewOutput.OutputImageCreate.m_PrintParam.AutoCropTargetPieceList.Clear();

            // For example, 3 pages of 4 frames add 12 entries.
            for (int lp = 0; lp < pageCount * m_listPrintPiece[printSizeIndex].Total; lp++)
            {
                m_printReviewOutput.OutputImageCreate.m_PrintParam.AutoCropTargetPieceList.Add(new Point(1,1));
            }
            // The Utility field gets the same list instance, not a copy, so later edits through
            // either reference are seen by both.
            Utility.m_listAutoCropPos = m_printReviewOutput.OutputImageCreate.m_PrintParam.AutoCropTargetPieceList;

            return pageCount;
        }

        /// <summary>
        /// Page bounds are in hundredths of an inch, and one hundredth of an inch is 0.254 mm.
        /// Example: 850 x 1100 gives 215.9 and 279.4, which round to "216mm x 279mm".
        /// </summary>
        public string getPrintSizeMilli()
        {
            if (m_defaultPrintDocument == null)
            {
                m_defaultPrintDocument = new PrintDocument();
            }
            Rectangle rectPage = m_defaultPrintDocument.DefaultPageSettings.Bounds;

            const float inchMilli = 0.254f;
            double width = (double)rectPage.Width * inchMilli;
            double widthRound = Math.Round(width);
            double height = (double)rectPage.Height * inchMilli;
            double heitghRound = Math.Round(height);
            return String.Format("{0}mm x {1}mm",(int)widthRound, (int)heitghRound);
        }

        public string getPrintSizeInch()
        {
            if (m_defaultPrintDocument == null)
            {
                m_defaultPrintDocument = new PrintDocument();
            }
            Rectangle rectPage = m_defaultPrintDocument.DefaultPageSettings.Bounds;
            // Hundredths of an inch divided by 100 give inches. Example: 850 x 1100 is shown as
            // 8.5" x 11.0".
            float width = (float)rectPage.Width / 100;
            float height = (float)rectPage.Height / 100;
            return String.Format("{0:f1}\" x {1:f1}\"", width, height);
        }

        /// <summary>
        /// Rebuilds both lists and returns the labels in the same order. Table sizes that do not
        /// fit are skipped, so label i still matches m_listPrintPiece[i]. The fit-to-page entry is
        /// always added last. On an exception the label list is cleared and the exception is
        /// rethrown, and the two member lists may be left partly filled.
        /// </summary>
        public string[] getPrintSizeList()
        {
            List<string> printSizeList = new List<string>();
            m_listPrintPiece.Clear();
            m_listPrintInfoFontSize.Clear();
            
            try
            {
                // Each row is height then width in inches. The row index is passed on as iIndex
                // and becomes the frame's InfoPrintSize.
                float[,] printSizeTable = new float[6, 2]
								{ { 8.0f, 10.0f }, { 5.0f, 7.0f }, { 4.0f, 6.0f },
								  { 3.0f, 5.0f }, { 2.0f, 3.0f }, { 1.5f, 1.5f } }; // inch
                // Per-row info font size in points, passed on as the fontSize argument.
                int[] printMarginTable = new int[6] {10, 10, 10, 8, 6, 4};

                if (m_defaultPrintDocument == null)
                {
                    m_defaultPrintDocument = new PrintDocument();
                }
                PaperSize paperSize = m_defaultPrintDocument.DefaultPageSettings.PaperSize;
                Rectangle rectPage = m_defaultPrintDocument.DefaultPageSettings.Bounds;
                Margins margins = m_defaultPrintDocument.DefaultPageSettings.Margins;

                bool isLandscape = m_defaultPrintDocument.DefaultPageSettings.PrinterSettings.DefaultPageSettings.Landscape;
                // Printable area in hundredths of an inch: the page bounds minus the hard margin
                // on both sides. Example: 1100 - 2 x 25 = 1050.
                int pieceHeight = rectPage.Height
                                    - (int)Math.Round(m_defaultPrintDocument.DefaultPageSettings.HardMarginY * 2);
                int pieceWidth = rectPage.Width
                                    - (int)Math.Round(m_defaultPrintDocument.DefaultPageSettings.HardMarginX * 2);

                // Text rows reserved under each image, used to shrink frame heights. This happens
                // only when info printing is on and the position is outside the image or Auto: 2
                // rows for basic info and 1 for capture info, so at most 3.
                int infoPrintRow = 0;
                if (InfoPrint)
                {
                    InfoPrintingPosition infoPrintingPosition = InfoPrintingPosition;
                    if (infoPrintingPosition == InfoPrintingPosition.LowerLeft_ImageOutSide ||
                        infoPrintingPosition == InfoPrintingPosition.Auto ||
                        infoPrintingPosition == InfoPrintingPosition.LowerCenter_ImageOutSide ||
                        infoPrintingPosition == InfoPrintingPosition.LowerRight_ImageOutSide)
                    {
                        if (BasicInfoPrint)
                        {
                            infoPrintRow += 2;
                        }
                        if (CaptureInfoPrint)
                        {
                            infoPrintRow += 1;
                        }
                    }
                }

                for (int lp = 0; lp < printSizeTable.GetLength(0); lp++)
                {
                    // getPrintSizeListItem appends to both member lists itself when the size fits,
                    // and returns null otherwise.
                    string printSize = getPrintSizeListItem(pieceHeight, pieceWidth, printSizeTable[lp, 0], printSizeTable[lp, 1], printMarginTable[lp], paperSize.PaperName, lp, infoPrintRow);
                    if (printSize != null)
                    {
                        printSizeList.Add(printSize);
                    }
                }

                // The fit-to-page frame holds one image on the whole printable area. Its size
                // stays in hundredths of an inch and is not scaled by ResolutionDpi like the table
                // entries.
                Piece piece = new Piece
					{HeightCount = 0, WidthCount = 0, Total = 1, Height = pieceHeight, Width = pieceWidth, PrintSize = InfoPrintSize.PrintSize_FitIn};
				string w = StringTextUtility.GetStringText(TextID_PaperSizeAdjust);
				StringTxtData data = PreferenceManager.getStringTxtData(w);
				// If no text is found, an empty label is still added so the labels stay aligned
				// with the frame list.
				if(data != null && !string.IsNullOrEmpty(data.Text))
				{
					printSizeList.Add(data.Text);
				}
				else
				{
					printSizeList.Add("");
				}

                m_listPrintPiece.Add(piece);
                // The fit-to-page entry always uses info font size 10.
                m_listPrintInfoFontSize.Add(10);
            }
            catch
            {
                printSizeList.Clear();
                throw;
            }

            return printSizeList.ToArray();
        }

        /// <summary>
        /// Decides how many frames of one inch size fit on the printable area. Each frame takes its
        /// size times 100 plus 10 hundredths of spacing. Example: a 1050 x 800 area with 4x6 gives
        /// 1050/410 = 2 rows and 800/610 = 1 column, so 2 frames labelled "4x6(2) - " followed by
        /// the paper name.
        /// </summary>
        public string getPrintSizeListItem(int pieceHeight, int pieceWidth, float height, float width, int fontSize, string paperName, int iIndex, int iInfoPrintRow)
        {
            string printSize = null;
            Piece piece = new Piece();

            piece.HeightCount = 0;
            piece.WidthCount = 0;
            piece.Total = 0;
            piece.PrintSize = InfoPrintSize.PrintSize_None;
            // Frame size in ResolutionDpi units, for example 4 inches x 96 = 384. orgHeight and
            // orgWidth keep these values before any shrinking for info text.
            piece.orgHeight = piece.Height = height * ResolutionDpi.Y;
            piece.orgWidth = piece.Width = width * ResolutionDpi.X;

            int heightMargin = 10;
            int widthMargin = 10;

            if ((pieceHeight >= (height * 100 + heightMargin)
                    && pieceWidth >= (width * 100 + widthMargin)))
            {
                piece.HeightCount = (int)(pieceHeight / (height * 100 + heightMargin));
                piece.WidthCount = (int)(pieceWidth / (width * 100 + widthMargin));
                piece.Total = piece.HeightCount * piece.WidthCount;
                // The table row index becomes the frame's InfoPrintSize value.
                piece.PrintSize = (InfoPrintSize)iIndex;

                printSize = String.Format("{0}x{1}({2}) - {3}", (int)height, (int)width, piece.Total, paperName);

                Font infoPrintFont = InfoPrintFont;
                // Used only to measure the line height at this size's font size, and it needs
                // InfoPrintFont to be set.
                Font checkFont = new Font(infoPrintFont.FontFamily.Name, fontSize);
                if (0 < iInfoPrintRow)
                {
                    // Takes the rows of text off the height and scales the width by the same ratio
                    // so the frame keeps its aspect. Example: 384 high, a 15 unit line and 3 rows
                    // give 339, a ratio of about 0.883, so a width of 576 becomes about 508.
                    float fCheckHeight = piece.Height - (int)checkFont.GetHeight() * iInfoPrintRow;
                    float fRetio = fCheckHeight / piece.Height;
                    piece.Height = fCheckHeight;
                    piece.Width = piece.Width * fRetio;
                }

                m_listPrintPiece.Add(piece);
                m_listPrintInfoFontSize.Add(fontSize);
            }
            
            // Null means the size does not fit, and nothing was added to the lists.
            return printSize;
        }

        public int getInfoPrintFontSize(int printSizeIndex)
        {
            return m_listPrintInfoFontSize[printSizeIndex];
        }

        /// <summary>
        /// The first call attaches the preview handler to the shared document. Later calls return
        /// the cached document whatever the argument is.
        /// </summary>
        public PrintDocument getPrintReviewPrintDocument()
        {
            return m_printReviewOutput.getPrintDocument(m_defaultPrintDocument);
        }

        /// <summary>
        /// Copies the preview parameters and draggable picture boxes into the printer renderer and
        /// restarts at page 1. It then swaps the handlers so only the printer handler draws, prints
        /// synchronously and restores the preview handler. It returns false if printing throws, and
        /// the exception message is logged.
        /// </summary>
        public bool print()
        {
            bool ret = false;

            m_printOutput.OutputImageCreate.copyParameter(m_printReviewOutput.OutputImageCreate.m_PrintParam, m_printReviewOutput.OutputImageCreate.m_listDraggablePictBox);
            // printEvent moves this number forward on each page, so it must start at 1 for every
            // print job.
            m_printOutput.OutputImageCreate.m_PrintParam.CurrentPageNumber = 1;

            // Without this, both handlers would draw on the same PrintPage events during the
            // print.
            m_printReviewOutput.deletePrintReviewEvent();
            m_printOutput.getPrintDocument(m_defaultPrintDocument);

            try
            {
                // The shared document is also the preview's, and Mono's preview control leaves its
                // preview controller on it; the pages go to the printer through a standard one.
                m_defaultPrintDocument.PrintController = new StandardPrintController();
                m_defaultPrintDocument.Print();
                ret = true;
            }
            catch (Exception ex)
            {
                LanveNorUtility.Log("Exception occurred exec print in PrintManager. Message:" + ex.Message , false);
            }
            // Detaching also forgets the document, so the next print() attaches the handler again.
            m_printOutput.deletePrintEvent();

            m_printReviewOutput.addPrintReviewEvent();

            return ret;
        }

        public void printPreview()
        {
            m_printReviewOutput.printPreview();
        }
    }

    /// <summary>
    /// Renders pages for the printer through an OutputImageCreate built for the Printer target,
    /// moving from page to page until PrintPageCount is reached.
    /// </summary>
    public class PrintOutput
    {
        private PrintDocument m_printDocument;
        private OutputImageCreate m_outputImageCreate;

        public PrintOutput()
        {
            m_printDocument = null;
            m_outputImageCreate = null;
        }

        public OutputImageCreate OutputImageCreate
        {
            get { return m_outputImageCreate; }
            set { m_outputImageCreate = value; }
        }

        public bool initialize(PrintReviewDialog dlg)
        {
            m_outputImageCreate = new OutputImageCreate(Target.Printer, dlg);
            return true;
        }

        /// <summary>
        /// Only the first call after creation or deletePrintEvent adopts a document, the one given
        /// or a new one, and attaches the handler once. Until then, later calls return that cached
        /// document.
        /// </summary>
        public PrintDocument getPrintDocument(PrintDocument printDocument)
        {
            if (printDocument == null && m_printDocument == null)
            {
                m_printDocument = new PrintDocument();
                m_printDocument.PrintPage += new PrintPageEventHandler(printEvent);
            }
            else if (m_printDocument == null)
            {
                m_printDocument = printDocument;
                m_printDocument.PrintPage += new PrintPageEventHandler(printEvent);
            }
            return m_printDocument;
        }

        public void deletePrintEvent()
        {
            if (m_printDocument != null)
            {
                // A new delegate for the same method on the same instance compares equal, so this
                // removes the handler that was added.
                m_printDocument.PrintPage -= new PrintPageEventHandler(printEvent);
                m_printDocument = null;
            }
        }

        /// <summary>
        /// Each PrintPage runs the drawing steps in order. If any step returns false the handler
        /// returns at once, HasMorePages keeps its default of false, and the job ends.
        /// </summary>
        private void printEvent(Object sender, PrintPageEventArgs e)
        {
            m_outputImageCreate.setDrawArea(sender, e);

            if (!m_outputImageCreate.drawHeaderFooterText(sender, e))
            {
                return;
            }

            if (!m_outputImageCreate.createPieceFrameList(sender, e))
            {
                return;
            }

            if (!m_outputImageCreate.drawPieceFrame(sender, e))
            {
                return;
            }

            if (!m_outputImageCreate.drawImage(sender, e))
            {
                return;
            }

            // Example with PrintPageCount 3: pages 1 and 2 request another page and add 1, and
            // page 3 ends the job.
            if (m_outputImageCreate.m_PrintParam.CurrentPageNumber < m_outputImageCreate.m_PrintParam.PrintPageCount)
            {
                e.HasMorePages = true;
                m_outputImageCreate.m_PrintParam.CurrentPageNumber += 1;
            }
            else
            {
                e.HasMorePages = false;
            }
        }
    }

    /// <summary>
    /// Draws preview pages through an OutputImageCreate built for the preview target. It never
    /// moves to another page itself; the page shown is set from outside through CurrentPageNumber.
    /// </summary>
    public class PrintReviewOutput
    {
        private PrintDocument m_printDocument;
        private OutputImageCreate m_outputImageCreate;

        public PrintReviewOutput()
        {
            m_printDocument = null;
            m_outputImageCreate = null;
        }

        public OutputImageCreate OutputImageCreate
        {
            get { return m_outputImageCreate; }
            set { m_outputImageCreate = value; }
        }

        public bool initialize(PrintReviewDialog dlg)
        {
            m_outputImageCreate = new OutputImageCreate(Target.PrintReviw, dlg);
            return true;
        }

        public void end()
        {
            deletePrintReviewEvent();
        }

        /// <summary>
        /// Uses the same caching as PrintOutput.getPrintDocument, but the handler is added through
        /// addPrintReviewEvent, which print() also calls.
        /// </summary>
        public PrintDocument getPrintDocument(PrintDocument printDocument)
        {
            if (printDocument == null && m_printDocument == null)
            {
                m_printDocument = new PrintDocument();
                addPrintReviewEvent();
            }
            else if (m_printDocument == null)
            {
                m_printDocument = printDocument;
                addPrintReviewEvent();
            }
            return m_printDocument;
        }

        public void addPrintReviewEvent()
        {
            // Does nothing until a document has been cached.
            if (m_printDocument != null)
            {
                m_printDocument.PrintPage += new PrintPageEventHandler(printPreviewEvent);
            }
        }

        public void deletePrintReviewEvent()
        {
            if (m_printDocument != null)
            {
                m_printDocument.PrintPage -= new PrintPageEventHandler(printPreviewEvent);
            }
        }

        private void printPreviewEvent(Object sender, PrintPageEventArgs e)
        {
            // Disposes the draggable picture boxes from the last render and empties the list
            // before drawing again.
            if (m_outputImageCreate.m_listDraggablePictBox.Count != 0)
            {
                foreach (CtmDraggablePictBox item in m_outputImageCreate.m_listDraggablePictBox)
                {
                    item.Dispose();
                }
                m_outputImageCreate.m_listDraggablePictBox.Clear();
            }

            m_outputImageCreate.setDrawArea(sender, e);

            if (!m_outputImageCreate.drawHeaderFooterText(sender, e))
            {
                return;
            }

            if (!m_outputImageCreate.createPieceFrameList(sender, e))
            {
                return;
            }

            if (!m_outputImageCreate.drawPieceFrame(sender, e))
            {
                return;
            }

            // This is the last step, so its result is not checked.
            m_outputImageCreate.drawImage(sender, e);
        }

        public void printPreview()
        {
        }
    }

    /// <summary>
    /// Holds the settings one renderer draws with. print() copies the preview instance into the
    /// printer instance.
    /// </summary>
    public class PrintParam
    {
        private Target m_target;
        public RectangleF m_rectDrawArea;
        private Piece m_Piece;
        private bool m_autoRotate;
        private bool m_autoCrop;
        public Point m_pointAutoCrop;
        public List<RectangleF> m_listPiece;
        public List<Point> m_listAutoCropTargetPiece;

        private int m_pictCopyNumber;

        private bool m_infoPrint;
        private bool m_basicInfoPrint;
        private bool m_captureInfoPrint;
        private InfoPrintingPosition m_printingPosition;
        private Font m_infoPrintFont;
        private Color m_infoPrintFontColor;

        private bool m_headerFooterPrint;
        private string m_headerFooterText;
        private HeaderFooterPosition m_headerFooterPosition;
        private Font m_headerFooterFont;
        private Color m_headerFooterFontColor;
        public RectangleF m_rectHeaderFooter;

        private int m_currentPageNumber;

        private float m_penWidth;

        private List<Image> m_listOutputImage;
        private List<Image> m_listOriginImage;
        private List<PhotoInfo> m_listOriginImageInfo;
        private List<PhotoInfo> m_listOutputImageInfo;

        private int m_printPageCount;
        private int m_iPrintSize;
        private bool m_isLandScape;

        /// <summary>
        /// Defaults: one copy, page 1, info and header/footer text off and black, info position
        /// Auto, header/footer at upper left, and fonts left null until set.
        /// </summary>
        public PrintParam(Target target)
        {
            m_target = target;
            m_Piece.HeightCount = 0;
            m_Piece.WidthCount = 0;
            m_Piece.Total = 0;
            m_Piece.PrintSize = InfoPrintSize.PrintSize_None;
            m_autoRotate = false;
            m_autoCrop = false;
            m_pointAutoCrop.X = 0;
            m_pointAutoCrop.Y = 0;
            m_listPiece = null;
            m_listAutoCropTargetPiece = null;

            m_pictCopyNumber = 1;

            m_infoPrint = false;
            m_basicInfoPrint = false;
            m_captureInfoPrint = false;
            m_infoPrintFont = null;
            m_infoPrintFontColor = Color.FromKnownColor(KnownColor.Black);
            m_printingPosition = InfoPrintingPosition.Auto;

            m_headerFooterPrint = false;
            m_headerFooterText = null;
            m_headerFooterPosition = HeaderFooterPosition.UpperLeft;
            m_headerFooterFont = null;
            m_headerFooterFontColor = Color.FromKnownColor(KnownColor.Black);

            m_currentPageNumber = 1;

            m_listOutputImage = null;
            m_penWidth = 0.0f;
        }

        public List<Image> OriginImageList
        {
            get { return m_listOriginImage; }
            set
            {
                // The output list starts as the same instance as the originals.
                m_listOriginImage = value;
                m_listOutputImage = value;
            }
        }

        public List<PhotoInfo> PhotoInfoList
        {
            get { return m_listOriginImageInfo; }
            set
            {
                // The output info list starts as the same instance as the originals.
                m_listOriginImageInfo = value;
                m_listOutputImageInfo = value;
            }
        }

        public int PictCopyNumber
        {
            get { return m_pictCopyNumber; }
            set {
                // Changing the copy count also resets the output list to the original images.
                m_pictCopyNumber = value;
                m_listOutputImage = m_listOriginImage;
            }
        }

        public int PrintPageCount
        {
            get { return m_printPageCount; }
            set { m_printPageCount = value; }
        }

        public Target Target
        {
            get { return m_target; }
            set { m_target = value; }
        }

        public Piece Piece
        {
            get { return m_Piece; }
            set { m_Piece = value; }
        }

        public bool AutoRotate
        {
            get { return m_autoRotate; }
            set { m_autoRotate = value; }
        }

        public bool AutoCrop
        {
            get { return m_autoCrop; }
            set { m_autoCrop = value; }
        }

        public List<Point> AutoCropTargetPieceList
        {
            get { return m_listAutoCropTargetPiece; }
            set { m_listAutoCropTargetPiece = value; }
        }

        public bool InfoPrint
        {
            get { return m_infoPrint; }
            set { m_infoPrint = value; }
        }

        public bool BasicInfoPrint
        {
            get { return m_basicInfoPrint; }
            set { m_basicInfoPrint = value; }
        }

        public bool CaptureInfoPrint
        {
            get { return m_captureInfoPrint; }
            set { m_captureInfoPrint = value; }
        }

        public Font InfoPrintFont
        {
            get { return m_infoPrintFont; }
            set { m_infoPrintFont = value; }
        }

        public Color InfoPrintFontColor
        {
            get { return m_infoPrintFontColor; }
            set { m_infoPrintFontColor = value; }
        }

        public InfoPrintingPosition InfoPrintingPosition
        {
            get { return m_printingPosition; }
            set { m_printingPosition = value; }
        }

        public bool HeaderFooterPrint
        {
            get { return m_headerFooterPrint; }
            set { m_headerFooterPrint = value; }
        }

        public string HeaderFooterText
        {
            get { return m_headerFooterText; }
            set { m_headerFooterText = value; }
        }

        public HeaderFooterPosition HeaderFooterPosition
        {
            get { return m_headerFooterPosition; }
            set { m_headerFooterPosition = value; }
        }

        public Font HeaderFooterFont
        {
            get { return m_headerFooterFont; }
            set { m_headerFooterFont = value; }
        }

        public Color HeaderFooterFontColor
        {
            get { return m_headerFooterFontColor; }
            set { m_headerFooterFontColor = value; }
        }

        /// <summary>
        /// Starts at 1. The printer handler increments it per page, and print() resets it.
        /// </summary>
        public int CurrentPageNumber
        {
            get { return m_currentPageNumber; }
            set { m_currentPageNumber = value; }
        }

        public List<Image> OutputImageList
        {
            get { return m_listOutputImage; }
            set { m_listOutputImage = value; }
        }

        public float PenWidth
        {
            get { return m_penWidth; }
            set { m_penWidth = value; }
        }

        public int PrintSizeIndex
        {
            get { return m_iPrintSize; }
            set { m_iPrintSize = value; }
        }

        public bool LandScape
        {
            get { return m_isLandScape; }
            set { m_isLandScape = value; }
        }
    }
}
