/*
 * Computes page geometry for picture printing from an NSPrintInfo held in a field: paper size in
 * dots, millimetres and inches, the imageable area, and the rectangle that picture cells are laid
 * out in. A caller sets ResolutionDpi, calls InializePrinterInfo, then SetPrintPicCurrentBounds to
 * pick the layout area, then InitializePictureSizeInfo. That last call may shrink the area for a
 * header or footer and then builds the grid choices and their labels. GetEachBoundsRect and
 * InitializePreviewPicInfo read those results to place each picture on its page and to build a
 * preview.
 */
using CoreGraphics;
using System;
using System.Collections.Generic;
using LanveNor.Ui.Forms;
using LanveNor.Manager.PreferenceManager;
using LanveNor.Common;
using static LanveNor.Ui.Forms.PrintDefine;
using UIKit;
using Foundation;

namespace LanveNor.Ui
{
    public class PrintManagerMac : IDisposable
    {
        /// <summary>
        /// Starts as the shared print info itself. initSharedPrinterInfo replaces it with a new
        /// instance built from the shared one. Dispose sets it to null, after which the properties
        /// that read it throw NullReferenceException.
        /// </summary>
        private NSPrintInfo _ownSharedPrintInfo = NSPrintInfo.SharedPrintInfo;
        /// <summary>
        /// ViewBaseBounds reuses this field and overwrites all four values on each read; the caller
        /// gets a copy, because CGRect is a struct.
        /// </summary>
        CGRect _viewBaseBounds = new CGRect(0, 0, 0, 0);

        public CGSize PrinterPaperSize
        {
            get
            {
                return _ownSharedPrintInfo.PaperSize;
            }
        }

        /// <summary>
        /// Converts paper dots to millimetres through ResolutionDpi: at 72 dpi a 612-dot width is
        /// 8.5 in, or 215.9 mm. ResolutionDpi must be nonzero first, since its default of 0 makes
        /// these floating divisions non-finite rather than throwing.
        /// </summary>
        public CGSize PrinterPaperSizeMM
        {
            get
            {
                nfloat width = PrinterPaperSize.Width / ResolutionDpi * 25.4f; //用紙の幅をmmに換算
                nfloat height = PrinterPaperSize.Height / ResolutionDpi * 25.4f;

                return new CGSize(width, height);
            }
        }

        public CGSize PrinterPaperSizeINCH
        {
            get
            {
                nfloat width = PrinterPaperSize.Width / ResolutionDpi; //用紙の幅をinchに換算
                nfloat height = PrinterPaperSize.Height / ResolutionDpi;

                return new CGSize(width, height);
            }
        }

        /// <summary>
        /// The whole paper in dots with the origin at zero, ignoring margins.
        /// </summary>
        public CGRect ViewBaseBounds
        {
            get
            {
                _viewBaseBounds.X = 0;
                _viewBaseBounds.Y = 0;
                _viewBaseBounds.Width = _ownSharedPrintInfo.PaperSize.Width;
                _viewBaseBounds.Height = _ownSharedPrintInfo.PaperSize.Height;
                return _viewBaseBounds;
            }
        }

        public NSPaperOrientation PrinterPaperOrientation
        {
            get
            {
                return _ownSharedPrintInfo.Orientation;
            }
        }

        public string PrinterPaperName
        {
            get
            {
                return _ownSharedPrintInfo.LocalizedPaperName;
            }
        }

        /// <summary>
        /// 用紙印刷可能領域
        /// </summary>
        private CGRect PageDefaultBounds
        {
            // Takes the origin from the margins and the size as paper minus both opposing margins,
            // truncated. With a 612-dot width and 72-dot side margins, the width is 468.
            get
            {
                NSPrintInfo printInfo = NSPrintInfo.SharedPrintInfo;
                CGRect rect = new CGRect(0, 0, 0, 0)
                {
                    X = (nfloat)Math.Truncate(printInfo.TopMargin),
                    Y = (nfloat)Math.Truncate(printInfo.LeftMargin),
                    Width = (nfloat)Math.Truncate(printInfo.PaperSize.Width - (printInfo.LeftMargin + printInfo.RightMargin)),
                    Height = (nfloat)Math.Truncate(_ownSharedPrintInfo.PaperSize.Height - (printInfo.TopMargin + printInfo.BottomMargin))
                };
                return rect;
            }
        }

        /// <summary>
        /// 印刷可能領域
        /// </summary>
        private CGRect PageImageableDefaultBounds
        {
            // Truncates each component of the imageable bounds toward zero, so (18.5, 18.5, 575.6,
            // 755.9) becomes (18, 18, 575, 755).
            get
            {
                NSPrintInfo printInfo = _ownSharedPrintInfo;
                CGRect rect = new CGRect(0, 0, 0, 0)
                {
                    X = (nfloat)Math.Truncate(printInfo.ImageablePageBounds.X),
                    Y = (nfloat)Math.Truncate(printInfo.ImageablePageBounds.Y),
                    Width = (nfloat)Math.Truncate(printInfo.ImageablePageBounds.Width),
                    Height = (nfloat)Math.Truncate(printInfo.ImageablePageBounds.Height)
                };

                return rect;
            }
        }

        /// <summary>
        /// 一枚印刷での印刷可能上限
        /// </summary>
        private CGRect OnePagePrintMaxBounds
        {
            // Moves the imageable origin in by 1 and grows each side by 2, so (18, 18, 576, 756)
            // yields (19, 19, 578, 758). Its Height is also the per-page step used in
            // GetEachBoundsRect.
            get
            {
                CGRect rect = new CGRect(0, 0, 0, 0);
                CGRect printInfoBounds = PageImageableDefaultBounds;

                rect.X = printInfoBounds.X + 1;
                rect.Y = printInfoBounds.Y + 1;
                rect.Width = printInfoBounds.Width + 2;
                rect.Height = printInfoBounds.Height + 2;

                return rect;
            }
        }

        /// <summary>
        /// 一枚印刷でのデフォルト位置
        /// </summary>
        private CGRect OnePagePrintDefaultBounds
        {
            // Shrinks the maximum frame by PIC_AREA_MARGIN_W and PIC_AREA_MARGIN_H and centres the
            // result in a frame at origin zero, ignoring the max frame's own X and Y. A 578 x 758
            // frame gives 528 x 708 at (25, 25).
            get
            {
                CGRect maxRect = OnePagePrintMaxBounds;
                CGRect rect = new CGRect(0, 0, 0, 0);

                rect.Width = maxRect.Width - PIC_AREA_MARGIN_W;
                rect.Height = maxRect.Height - PIC_AREA_MARGIN_H;
                rect.X = (maxRect.Width - rect.Width) / 2;
                rect.Y = (maxRect.Height - rect.Height) / 2;

                return rect;
            }
        }

        /// <summary>
        /// 一枚印刷で印刷を行なう予定の矩形
        /// </summary>
        public CGRect OnePagePrintCurrentBounds { get; set; }

        /// <summary>
        /// 全画像印刷を行なう矩形
        /// </summary>
        public CGRect OnePagePrintAllImageBounds { get; set; }

        private const int PAGEMAX_AREA_MARGIN_Y = 1;
        private const int PAGEMAX_AREA_MARGIN_X = 1;
        /// <summary>
        /// Dots removed from each dimension of the maximum frame when the picture area is not
        /// fitted to the paper.
        /// </summary>
        private const int PIC_AREA_MARGIN_W = 50; //印刷範囲で使用する余裕
        private const int PIC_AREA_MARGIN_H = 50;

        /// <summary>
        /// ドット単位あたりの解像度
        /// </summary>
        public int ResolutionDpi { get; set; }

        /// <summary>
        /// Holds the caller's list reference itself, so changes made through either side are
        /// shared.
        /// </summary>
        IList<PictureInfo> _orgPictureInfoList;
        public IList<PictureInfo> OrgPictureInfoList
        {
            get { return _orgPictureInfoList; }
            // Clears the old list before replacing it, which also empties the object the caller
            // passed in earlier. Assigning the same instance again therefore leaves it empty.
            set
            {
                if (_orgPictureInfoList != null)
                {
                    _orgPictureInfoList.Clear();
                }
                _orgPictureInfoList = value;
            }
        }

        List<PrintSizeInfo> _printSizeList = new List<PrintSizeInfo>();
        public List<PrintSizeInfo> PrintSizeList
        {
            get { return _printSizeList; }
            // Disposes and clears every old entry before storing the new list, so old entries must
            // not be used after replacement. Assigning the same list back disposes and empties it.
            set
            {
                if (_printSizeList != null)
                {
                    foreach (var item in _printSizeList)
                    {
                        item.Dispose();
                    }
                    _printSizeList.Clear();
                }
                _printSizeList = value;
            }
        }

        List<string> _printerSizeNameList = new List<string>();
        public List<string> PrinterSizeNameList
        {
            get
            {
                return _printerSizeNameList;
            }
            set
            {
                _printerSizeNameList = value;
            }
        }

        /// <summary>
        /// Text id resolved through StringTextUtility and PreferenceManager to label the
        /// fit-to-paper entry that initPrintSizeList appends.
        /// </summary>
        private const string TextID_PaperSizeAdjust = "E_STR_PRINTDLG_PS_SIZE_CB_MATCHPAPER";
        /// <summary>
        /// ヘッダーフッダー印刷サイズ
        /// </summary>
        public PrintDialogHeadFootOutSize PrintDialogHeadFootOutSize { get; set; }


        public PrintManagerMac()
        {
        }

        /// <summary>
        /// Disposes the print size entries only inside the branch where the picture list is
        /// non-null, and disposes no picture entries. Afterwards all three lists and the print info
        /// are null.
        /// </summary>
        public void Dispose()
        {
            // 手動解放する対象
            _ownSharedPrintInfo = null;
            if (_orgPictureInfoList != null)
            {
                {
                    foreach (PrintSizeInfo item in _printSizeList)
                    {
                        item.Dispose();
                    }
                    _orgPictureInfoList.Clear();
                    _orgPictureInfoList = null;
                }
            }
            if (_printSizeList != null)
            {
                _printSizeList.Clear();
                _printSizeList = null;
            }
            if (_printerSizeNameList != null)
            {
                _printerSizeNameList.Clear();
                _printerSizeNameList = null;
            }
        }

        /// <summary>
        /// Call this before the size calculations so that paper values come from this object's own
        /// NSPrintInfo instance instead of the shared one held since construction.
        /// </summary>
        public void InializePrinterInfo() {
            initSharedPrinterInfo();
        }

        public bool PrintExec(UIView nsView)
        {
            bool ret = false;
            
            // Reports success only when RunPrintOperation returns 0; any other value gives false.
            if(NSPrintInfo.RunPrintOperation() == 0) {
                ret = true;
            }
            
            return ret;
        }

        private void initSharedPrinterInfo()
        {
            var sharedPrintInfo = new NSPrintInfo(NSPrintInfo.SharedPrintInfo);
            _ownSharedPrintInfo = sharedPrintInfo;
        }

        /// <summary>
        /// Places picture picNo (1-based) of imageAllCount in the grid of the chosen size and
        /// returns its cell in dots, reporting the 1-based column and row through columnX and rowY.
        /// Pages are stacked vertically, each maxRect.Height tall, with earlier pages at larger Y
        /// and row 1 at the largest Y within its page. Example: Total 6, WidthCount 2, HeightCount
        /// 3, picNo 9 and imageAllCount 10 give page 2 of 2, slot 3, row 2 and column 1, so Y = 0 +
        /// 1 × eachHeight + area Y.
        /// </summary>
        public CGRect GetEachBoundsRect(int picNo, int imageAllCount, int printSizeIndex, ref int columnX, ref int rowY)
        {

            //----------------------------------------------
            //印刷の設定判断
            //----------------------------------------------
            PrintSizeInfo printSizeInfo = _printSizeList[printSizeIndex];
            // Ceiling division gives the 1-based page number, and the next line turns picNo into
            // its 1-based slot on that page. With Total 6, picNo 6 is page 1 slot 6 and picNo 7 is
            // page 2 slot 1. A Total of 0 throws DivideByZeroException.
            int defaultYIndex = (picNo + printSizeInfo.Total - 1) / printSizeInfo.Total;
            int tempItemAllCount = picNo - ((defaultYIndex - 1) * printSizeInfo.Total);

            // The ceiling of imageAllCount / Total is the page count, used in the Y offset so that
            // page 1 sits highest.
            int pagePirinTotal = ((imageAllCount + printSizeInfo.Total - 1) / printSizeInfo.Total);

            //---------------------------------------------- 
            //印刷範囲の矩形を作る
            //----------------------------------------------
            CGRect onePagePrintAllImageBounds = OnePagePrintAllImageBounds;
            nfloat eachWidth = onePagePrintAllImageBounds.Width / printSizeInfo.WidthCount;
            nfloat eachHeight = onePagePrintAllImageBounds.Height / printSizeInfo.HeightCount;
            CGRect eachRect = new CGRect();

            //----------------------------------------------
            //配置場所の決定
            //----------------------------------------------
            int xCount = (tempItemAllCount + printSizeInfo.WidthCount - 1) / printSizeInfo.WidthCount;
            // xCount is the 1-based row derived from the slot, and columnIndex is the 1-based
            // column; slot 5 with WidthCount 2 is row 3, column 1.
            int columnIndex = tempItemAllCount - ((xCount - 1) * printSizeInfo.WidthCount);
            // Rejects any slot that falls outside the WidthCount × HeightCount grid, which happens
            // when Total is larger than that grid.
            if (columnIndex <= 0 || columnIndex > printSizeInfo.WidthCount || xCount <= 0 || xCount > printSizeInfo.HeightCount)
            {
                throw new InvalidProgramException("[PrintManagerMac:GetEachFramePotision] ColumnX/Y error");
            }
            CGRect maxRect = OnePagePrintMaxBounds;

            //----------------------------------------------
            // x座標の決定 
            //----------------------------------------------
            eachRect.X = (nfloat)Math.Truncate((eachWidth * (columnIndex - 1)) + onePagePrintAllImageBounds.X);

            //----------------------------------------------
            // y座標の決定
            //----------------------------------------------
            eachRect.Y = (nfloat)Math.Truncate((maxRect.Height * (pagePirinTotal - defaultYIndex)) //飛ばしている枚数分ページから移動する
                + ((printSizeInfo.HeightCount - xCount) * eachHeight) //フレーム内に印刷ページ全体が収まるのy座標のズレ
                + onePagePrintAllImageBounds.Y); //印刷ページの基本ズレ
            eachRect.Width = (nfloat)Math.Truncate(eachWidth);
            eachRect.Height = (nfloat)Math.Truncate(eachHeight);
            columnX = columnIndex;
            rowY = xCount;

            return eachRect;
        }

        /// <summary>
        /// Both modes use the maximum frame as the current bounds. FIT lays pictures over that
        /// whole frame from origin zero; any other value uses the centred default inset by 50 dots.
        /// Call this before InitializePictureSizeInfo, which reads and may shrink
        /// OnePagePrintAllImageBounds.
        /// </summary>
        public void SetPrintPicCurrentBounds(FIT_PAPER_SIZE fitPaperSize)
        {
            if (fitPaperSize == FIT_PAPER_SIZE.FIT)
            {
                OnePagePrintCurrentBounds = OnePagePrintMaxBounds;
                CGRect printAllRect = OnePagePrintMaxBounds;
                printAllRect.X = 0;
                printAllRect.Y = 0;
                OnePagePrintAllImageBounds = printAllRect;
            }
            else
            {
                OnePagePrintCurrentBounds = OnePagePrintMaxBounds;
                OnePagePrintAllImageBounds = OnePagePrintDefaultBounds;
            }
        }

        public void InitializePictureSizeInfo(PrintDialogParam _printDialogParam)
        {
            PrintDialogHeadFootOutSize _printDialogHeadFootOutSize = null;
            // A header or footer is sized only when it is enabled and its message is non-empty;
            // otherwise PrintDialogHeadFootOutSize ends up null.
            if (_printDialogParam.bHeaderFooterPrint
                && !string.IsNullOrEmpty(_printDialogParam.PrintDialogHeadFoot.Message))
            {
                _printDialogHeadFootOutSize = initHeeaderFooterMassageSize(_printDialogParam.PrintDialogHeadFoot);
            }
            // Runs after the header or footer step, because that step can shrink
            // OnePagePrintAllImageBounds and the grid counts here are computed from the reduced
            // area.
            initPrintSizeList(ref _printSizeList, ref _printerSizeNameList);
            this.PrintDialogHeadFootOutSize = _printDialogHeadFootOutSize;
        }
        /// <summary>
        /// Reserves room for the message by shrinking OnePagePrintAllImageBounds, then returns the
        /// message size with its rectangle, which keeps the X and Width of the original picture
        /// area.
        /// </summary>
        private PrintDialogHeadFootOutSize initHeeaderFooterMassageSize(PrintDialogHeadFoot printDialogHeadFoot)
        {
            CGSize messageSize = PrintFontInfo.GetDrawSizeFromFont(printDialogHeadFoot.CharFont, printDialogHeadFoot.Message, 1);

            //----------------------------------------------
            // 印刷基本領域の設定
            //----------------------------------------------
            CGRect messageRect = OnePagePrintAllImageBounds;
            CGRect headerFooterRect = OnePagePrintCurrentBounds;

            CGRect allRect = OnePagePrintAllImageBounds;

            if (printDialogHeadFoot.PrintPositionHeadFoot == HeaderFooterPosition.UpperLeft
                || printDialogHeadFoot.PrintPositionHeadFoot == HeaderFooterPosition.UpperCenter
                || printDialogHeadFoot.PrintPositionHeadFoot == HeaderFooterPosition.UpperRight)
            {
                // Space above the picture area inside the current frame. With frame height 758,
                // area Y 25 and area height 708 it is 25, so a 30-dot message cuts the area height
                // to 703 and puts the message at Y 727.
                nfloat headTop = headerFooterRect.Height - (allRect.Height + allRect.Y);
                if (messageSize.Height >= headTop)
                {
                    nfloat chageHeight = messageSize.Height - headTop;
                    allRect.Height -= chageHeight;
                }
                messageRect.Y = headerFooterRect.Height - messageSize.Height - 1;
                messageRect.Height = messageSize.Height;
            }
            else if (printDialogHeadFoot.PrintPositionHeadFoot == HeaderFooterPosition.LowerLeft
                || printDialogHeadFoot.PrintPositionHeadFoot == HeaderFooterPosition.LowerCenter
                || printDialogHeadFoot.PrintPositionHeadFoot == HeaderFooterPosition.LowerRight)
            {
                // Space below the picture area. With area Y 25, a 30-dot message moves Y up by 7
                // to 32 and shortens the height by 7, while the message is drawn at Y 1.
                nfloat footerBottom = OnePagePrintAllImageBounds.Y;
                if (messageSize.Height >= footerBottom)
                {
                    nfloat chageHeight = messageSize.Height - footerBottom + 2;
                    allRect.Y += chageHeight;
                    allRect.Height -= chageHeight;
                }
                messageRect.Y = 1;
                messageRect.Height = messageSize.Height;
            }
            else
            {
                // Any position outside the three upper and three lower values throws.
                throw new InvalidProgramException("[PrintManagerMac:calcHeaderFooterSize]");
            }

            OnePagePrintAllImageBounds = allRect;

            return new PrintDialogHeadFootOutSize() { MessageSize = messageSize, MessageDrawRect = messageRect };
        }

        /// <summary>
        /// Builds a one-off OutputImageCreateMac from the selected size, the picture list and both
        /// frames, takes its preview, then disposes it. An invalid size index throws before
        /// anything is created.
        /// </summary>
        public PreviewPicInfo InitializePreviewPicInfo(PrintDialogParam _printDialogParam, PREVIEW_TYPE _previewType)
        {

            //----------------------------------------------
            // プレビュー画像のオブジェクト生成
            //----------------------------------------------
            IList<PictureInfo> orgPictureInfoList = OrgPictureInfoList;
            PrintSizeInfo printSizeInfo = GetCurrentPrintSizeInfo(_printDialogParam.PrintSizeInfoIndex);
            OutputImageCreateMac outputImageCreateMac = new OutputImageCreateMac(_printDialogParam, _previewType, orgPictureInfoList, printSizeInfo, OnePagePrintMaxBounds, OnePagePrintAllImageBounds);
            PreviewPicInfo _previewPicInfo = outputImageCreateMac.GetPrevewInfo();
            outputImageCreateMac.Dispose();

            return _previewPicInfo;
        }

        public PrintSizeInfo GetCurrentPrintSizeInfo(int idx)
        {
            IList<PrintSizeInfo> printSizeList = PrintSizeList;
            // Throws InvalidProgramException when the list is null or idx is too large; a negative
            // idx reaches the indexer, which throws ArgumentOutOfRangeException.
            if (printSizeList == null || printSizeList.Count <= idx)
            {
                throw new InvalidProgramException("[PrintDialogContloller:makePrintNSView] not set printer Size Info");
            }
            return printSizeList[idx];
        }

        /// <summary>
        /// Builds the size choices and their labels as index-aligned lists and assigns them to the
        /// ref arguments only if every step succeeds. InitializePictureSizeInfo passes the fields,
        /// so they are replaced without the disposal step of the PrintSizeList setter.
        /// </summary>
        public void initPrintSizeList(ref List<PrintSizeInfo> retPrintSizeList, ref List<string> retPrintSizeNameList)
        {
            List<PrintSizeInfo> printSizeList = new List<PrintSizeInfo>();
            List<string> printSizeNameList = new List<string>();
            try
            {
                //---------------------------------------------- 
                // 印刷可能範囲のサイズ取得
                //----------------------------------------------
                float[,] matchCalcParams = new float[,] {
                    { 8, 10 },
                    { 5, 7 },
                    { 4,  6 },
                    { 3,  5 },
                    { 2,  3 },
                    { 1.5f, 1.5f }
                };
                // Each row of the table above is a cell height and width in inches, multiplied by
                // ResolutionDpi in getPrintSizeListItem. The font at the same index goes with that
                // row, so both arrays must keep the same length.
                PrintFontInfo.PREVIEW_TEXT_FONT_TYPE[] fontSizeList = new PrintFontInfo.PREVIEW_TEXT_FONT_TYPE[]{
                    PrintFontInfo.PREVIEW_TEXT_FONT_TYPE.FONT_10,
                    PrintFontInfo.PREVIEW_TEXT_FONT_TYPE.FONT_10,
                    PrintFontInfo.PREVIEW_TEXT_FONT_TYPE.FONT_10,
                    PrintFontInfo.PREVIEW_TEXT_FONT_TYPE.FONT_8,
                    PrintFontInfo.PREVIEW_TEXT_FONT_TYPE.FONT_6,
                    PrintFontInfo.PREVIEW_TEXT_FONT_TYPE.FONT_4
                };
                for (int i = 0; i < matchCalcParams.GetLength(0); i++)
                {
                    string printSizeListName = getPrintSizeListItem(matchCalcParams[i, 0], matchCalcParams[i, 1],
                        fontSizeList[i], printSizeList);
                    // A size that does not fit the area adds neither an entry nor a name, which
                    // keeps the two lists aligned.
                    if (printSizeListName != null)
                    {
                        printSizeNameList.Add(printSizeListName);
                    }
                }
                // The fit-to-paper choice is always appended last as a 1×1 grid. Its label falls
                // back to an empty string so that the name list stays aligned.
                var item = new PrintSizeInfo(1, 1, 1, 0, 0, PrintFontInfo.PREVIEW_TEXT_FONT_TYPE.FONT_10, FIT_PAPER_SIZE.FIT);
                var refData = PreferenceManager.getStringTxtData(StringTextUtility.GetStringText(TextID_PaperSizeAdjust));
                if (refData != null && !string.IsNullOrEmpty(refData.Text))
                {
                    printSizeNameList.Add(refData.Text);
                }
                else
                {
                    printSizeNameList.Add("");
                }
                printSizeList.Add(item);


            }
            catch
            {
                // On failure the partial local list is cleared and the exception rethrown, leaving
                // the ref arguments unchanged.
                printSizeList.Clear();
                throw;
            }
            retPrintSizeNameList = printSizeNameList;
            retPrintSizeList = printSizeList;
        }

        /// <summary>
        /// Counts how many cells of the given inch size fit the picture area. For 5 x 7 at 300 dpi
        /// in an area 2400 wide and 3300 high, 3300/1500 gives 2 and 2400/2100 gives 1, so 2 per
        /// page. Returns null and adds nothing when not even one cell fits.
        /// </summary>
        private string getPrintSizeListItem(float heightRate, float widthRate,
            PrintFontInfo.PREVIEW_TEXT_FONT_TYPE fontSize,
            List<PrintSizeInfo> refPrintSizeList)
        {
            string ret = null;
            CGSize printerPaperSize = PrinterPaperSize;
            CGRect printAllRectSize = OnePagePrintAllImageBounds;
            nfloat printAllRectHeight = printAllRectSize.Height;
            nfloat printAllRectWidth = printAllRectSize.Width;

            int _rateXCount = 0;
            int _rateYCount = 0;
            int _rateCountSum = 0;
            float rateY = heightRate * ResolutionDpi;
            float rateX = widthRate * ResolutionDpi;
            if (printAllRectHeight >= rateY
                    && printAllRectWidth >= rateX)
            {
                _rateXCount = (int)(printAllRectHeight / rateY);
                _rateYCount = (int)(printAllRectWidth / rateX);

                _rateCountSum = _rateXCount * _rateYCount;

                // Rates are cast to int for the label, so 1.5 shows as 1. The millimetre values
                // are cast before the f1 format, so 215.9 prints as 215.0.
                ret = string.Format("{0}x{1}({2}) - {3} ({4:f1}mm x {5:f1}mm)", (int)heightRate, (int)widthRate, _rateCountSum,
                    PrinterPaperName, (int)PrinterPaperSizeMM.Width, (int)PrinterPaperSizeMM.Height);
                var printSize = new PrintSizeInfo(_rateXCount, _rateYCount, _rateCountSum, rateY, rateX, fontSize, PrintDefine.FIT_PAPER_SIZE.NOFIT);
                refPrintSizeList.Add(printSize);
            }

            return ret;
        }

        /// <summary>
        /// Indexes the list directly, so an out-of-range index throws ArgumentOutOfRangeException
        /// rather than the InvalidProgramException of GetCurrentPrintSizeInfo.
        /// </summary>
        public PrintFontInfo.PREVIEW_TEXT_FONT_TYPE GetPrintSizeFontSize(int printSizeIndex)
        {
            return _printSizeList[printSizeIndex].FontSize;
        }
    }
}
