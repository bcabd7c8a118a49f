/*
 * Builds the preview and print slot layout for a set of pictures, and holds the per-picture data
 * that layout refers to. OutputImageCreateMac takes the print parameters, the picture list and the
 * page-size info. GetPrevewInfo expands every picture into one or more copy slots, numbers them,
 * groups them into sheets of CurentPrintSizeInfo.Total slots, and returns a PreviewPicInfo. Each
 * of its PreviewPicInfoEach entries points at a shared PictureInfo and carries a running slot
 * number, picture number and copy number. PictureInfo owns its SKImage, carries the text fields
 * used for printed captions, and works out whether the image is turned by 90 or 270 degrees.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;

using UIKit;
using Foundation;
using CoreGraphics;

using Microsoft.Maui.Controls;

using LanveNor;
using LanveNor.Common;
using LanveNor.Manager;
using LanveNor.Manager.FileIOManager;
using LanveNor.Ui.App;
using LanveNor.Ui.Common;
using LanveNor.Ui.Control;
using LanveNor.Ui.Resource;
using LanveNor.Ui.Utilities;
using LanveNor.Ui.View;

using SKColor = SkiaSharp.SKColor;
using SKPath = SkiaSharp.SKPath;
using SKRect = SkiaSharp.SKRect;

using NSAttributedString = Foundation.NSAttributedString;

namespace LanveNor.Ui.Forms
{
    public class OutputImageCreateMac : IDisposable
    {
        private PrintDialogParam PrintDialogParamPtr { get; set; }
        private PrintDefine.PREVIEW_TYPE PreviewType { get; set; }
        private IList<PictureInfo> OrgPicInfoListPtr { get; set; }
        private PrintSizeInfo CurentPrintSizeInfo { get; set; }

        private CGRect DrawingAreaRect { get; set; }
        private CGRect PictureAreaRect { get; set; }

        public OutputImageCreateMac(PrintDialogParam _printDialogParam, PrintDefine.PREVIEW_TYPE _previewType,
                                    IList<PictureInfo> _orgPicInfoList, PrintSizeInfo _curentPrintSizeInfo,
                                    CGRect _drawingAreaRect, CGRect _pictureAreaRect)
        {
            PrintDialogParamPtr = _printDialogParam;
            PreviewType = _previewType;
            OrgPicInfoListPtr = _orgPicInfoList;
            CurentPrintSizeInfo = _curentPrintSizeInfo;
            DrawingAreaRect = _drawingAreaRect;
            PictureAreaRect = _pictureAreaRect;
        }

        /// <summary>
        /// Only CurentPrintSizeInfo is disposed. The parameter object and the picture list are just
        /// dropped, since they are shared with the caller.
        /// </summary>
        public void Dispose()
        {
            if (PrintDialogParamPtr != null)
            {
                PrintDialogParamPtr = null;
            }
            if (OrgPicInfoListPtr != null)
            {
                OrgPicInfoListPtr = null;
            }
            if (CurentPrintSizeInfo != null)
            {
                CurentPrintSizeInfo.Dispose();
                CurentPrintSizeInfo = null;
            }
        }

        private void SetHeaderFooter()
        {

        }

        public PreviewPicInfo GetPrevewInfo()
        {
            // All three inputs are required. Dispose sets them to null, so calling this afterwards
            // throws.
            if ((PrintDialogParamPtr == null) ||
                (OrgPicInfoListPtr == null) || (CurentPrintSizeInfo == null))
            {
                throw new InvalidProgramException("[OutputImageCeaateMac.GetPrevewInfo] info missing");
            }
            // The copy count is 1 unless same-image printing is on with a positive count. The flag
            // with a count of 0 still yields one copy per picture.
            int iSameImagePrintCnt = 1;
            if ((PrintDialogParamPtr.bSameImagePrint == true) &&
                (PrintDialogParamPtr.SameImagePrintCnt > 0))
            {
                iSameImagePrintCnt = PrintDialogParamPtr.SameImagePrintCnt;
            }
            int nCurrentPageNo = PrintDialogParamPtr.CurrentPageNo;
            PreviewPicInfo ret = new PreviewPicInfo();

            IList<PictureInfo> picInfoList = OrgPicInfoListPtr;
            if ((picInfoList == null) || (picInfoList.Count <= 0))
            {
                throw new InvalidProgramException("[PrintDialogContloller:makePrintNSView] not set piclure infoList");
            }

            // Slots per sheet. It must be positive, because every sheet number below is an integer
            // ceiling division by it.
            int nSetPageCount = CurentPrintSizeInfo.Total;

            SizeF szFitPaperSize = CurentPrintSizeInfo.FitPaperSize;

            int pageCount = 0;
            int iOrgImageIdx = 0;
            List<PreviewPicInfoEach> prevInfoList = new List<PreviewPicInfoEach>();
            // Example with 3 pictures, 2 copies and 4 slots per sheet: pageCount runs from 1 to 6,
            // and (pageCount + 3) / 4 puts slots 1 to 4 on sheet 1 and slots 5 and 6 on sheet 2.
            foreach (var picInfo in picInfoList)
            {
                iOrgImageIdx++;
                for (int iSameCntLoop = 0; iSameCntLoop < iSameImagePrintCnt; iSameCntLoop++)
                {
                    pageCount++;
                    // PRINT mode keeps every slot. DIALOG mode keeps only slots whose sheet number
                    // equals the current page, so in the example above page 2 keeps slots 5 and 6,
                    // which are both copies of picture 3.
                    if ((PreviewType == PrintDefine.PREVIEW_TYPE.PRINT) ||
                        (((pageCount + nSetPageCount - 1) / nSetPageCount) == nCurrentPageNo))
                    {
                        // pageCount and iOrgImageIdx are already 1-based, and the copy number is
                        // made 1-based here to match.
                        PreviewPicInfoEach prevInfo = new PreviewPicInfoEach(picInfo, pageCount, iOrgImageIdx, iSameCntLoop + 1);
                        prevInfoList.Add(prevInfo);
                    }
                }
            }
            // Ceiling of slots over sheet size: 6 slots at 4 per sheet gives 2 sheets.
            ret.AllPrintPageCount = (pageCount + nSetPageCount - 1) / nSetPageCount;
            // Counts sheets in the kept list only. In PRINT mode this equals AllPrintPageCount. In
            // DIALOG mode it is 1 when the current page has slots and 0 when the page number is
            // out of range.
            ret.CurrentPreviewAllPageCount = (prevInfoList.Count + nSetPageCount - 1) / nSetPageCount;
            ret.CurrentPreviewPageNo = nCurrentPageNo;
            ret.PreviewPicInfoEachList = prevInfoList;

            ret.SameCopyCnt = iSameImagePrintCnt;

            return ret;
        }
    }

    /// <summary>
    /// Result of GetPrevewInfo: the sheet counts, the copy count, and the slot entries to draw.
    /// </summary>
    public class PreviewPicInfo : IDisposable
    {
        public int AllPrintPageCount { get; set; }
        public int CurrentPreviewAllPageCount { get; set; }
        public int CurrentPreviewPageNo { get; set; }
        public int SameCopyCnt { get; set; }

        private List<PreviewPicInfoEach> _previewPicInfoEachList = new List<PreviewPicInfoEach>();

        public List<PreviewPicInfoEach> PreviewPicInfoEachList
        {
            get
            {
                return _previewPicInfoEachList;
            }
            // The previous list is cleared before being replaced, but its entries are not
            // disposed.
            set
            {
                if (_previewPicInfoEachList != null)
                {
                    _previewPicInfoEachList.Clear();
                }
                _previewPicInfoEachList = value;
            }
        }

        /// <summary>
        /// Disposing each entry only drops its PictureInfo reference, so the pictures stay alive
        /// for their owner. Afterwards the list property returns null.
        /// </summary>
        public void Dispose()
        {
            if (_previewPicInfoEachList != null)
            {
                foreach (var item in _previewPicInfoEachList)
                {
                    item.Dispose();
                }
                _previewPicInfoEachList.Clear();
            }
            _previewPicInfoEachList = null;
        }
    }
    /// <summary>
    /// One slot on a sheet. PicCountNo is the running slot number across all copies, OrgPicNo the
    /// 1-based picture number, and SamePicCountNo the 1-based copy number of that picture.
    /// </summary>
    public class PreviewPicInfoEach : IDisposable
    {
        public PreviewPicInfoEach(PictureInfo _PictureInfoPtr, int _PicCountNo, int _OrgPicNo, int _SamePicCountNo)
        {
            PictureInfoPtr = _PictureInfoPtr;
            PicCountNo = _PicCountNo;
            OrgPicNo = _OrgPicNo;
            SamePicCountNo = _SamePicCountNo;
        }

        public PictureInfo PictureInfoPtr { get; private set; }
        public int PicCountNo { get; private set; }
        public int OrgPicNo { get; private set; }
        public int SamePicCountNo { get; private set; }

        public CGSize newImageSize { get; set; }

        public void Dispose()
        {
            PictureInfoPtr = null;
        }
    }

    public class PictureInfo : IDisposable
    {
        private SkiaSharp.SKImage m_image;

        /// <summary>
        /// Assigning a new image disposes the old one. The PictureInfo therefore owns whatever
        /// SKImage it holds, and a replaced image must not be used again.
        /// </summary>
        public SkiaSharp.SKImage Image
        {
            get
            {
                return m_image;
            }
            set
            {
                if (m_image != null)
                {
                    m_image.Dispose();
                    m_image = null;
                }
                m_image = value;
            }
        }

        public CtmListViewItem ctmListViewItem { get; set; }

        public int PicNo { get; set; }
        public string OrgFileName { get; set; }
        public string filename { get; set; }
        public string dateTime { get; set; }
        public string cameraName { get; set; }

        public string shutterSpeed { get; set; }
        public string iris { get; set; }
        public string sensitivity { get; set; }
        public string exposureRevision { get; set; }
        public string focalLength { get; set; }

        public CGSize ImageSize { get; set; }

        public bool bImageRotate { get; set; }
        public uint ImageRotateVal { get; set; }

        private bool _bImageLoadedFlg = false;//false:not load image,true:load image
        public bool bImageLoadedFlg
        {
            get
            {
                return _bImageLoadedFlg;
            }
            // Setting the flag to false also releases and disposes the image through the Image
            // setter. Setting it to true loads nothing.
            set
            {
                if (value == false)
                {
                    //image
                    Image = null;
                }
                _bImageLoadedFlg = value;
            }
        }

        const int NO_FILE_WIDTH = 300;
        const int NO_FILE_HEIGHT = 200;
        public PictureInfo(SkiaSharp.SKImage _image, CtmListViewItem _ctmListViewItem, int _picNo, string _orgFileName)
        {
            Image = _image;
            ctmListViewItem = _ctmListViewItem;
            PicNo = _picNo;
            OrgFileName = _orgFileName;

            // When the original file is missing, a fixed 300×200 size is used instead of the list
            // item's size, so the layout still has a box to place.
            if (System.IO.File.Exists(OrgFileName))
            {
                ImageSize = ctmListViewItem.ImageSize;
            }
            else
            {
                ImageSize = new CGSize(NO_FILE_WIDTH, NO_FILE_HEIGHT);
            }
        }

        public void Dispose()
        {
            if (m_image != null)
            {
                m_image.Dispose();
                m_image = null;
            }
            ctmListViewItem = null;
        }

        public string GetString1Base()
        {
            string str = "";
            addString(ref str, filename);
            addString(ref str, dateTime);
            return str;
        }
        public string GetString2Camera()
        {
            string str = "";
            addString(ref str, cameraName);
            return str;
        }
        public string GetString3Pooto()
        {
            string str = "";
            addString(ref str, shutterSpeed);
            addString(ref str, iris);
            addString(ref str, sensitivity);
            addString(ref str, exposureRevision);
            addString(ref str, focalLength);
            return str;
        }

        /// <summary>
        /// Skips null or empty fields and puts single spaces between the rest. For example, "1/60",
        /// an empty iris and "ISO100" give "1/60 ISO100".
        /// </summary>
        void addString(ref string orgString, string addString)
        {
            if (!string.IsNullOrEmpty(addString))
            {
                if (!string.IsNullOrEmpty(orgString))
                {
                    orgString += " ";
                }
                orgString += addString;
            }
        }

        /// <summary>
        /// Must run before the GetString methods; until then their fields are null and each returns
        /// an empty string. It also sets the rotation fields from the item's image file info.
        /// </summary>
        public void initPhotoInfo()
        {
            var printInfo = FuncPhotoInfo.GetPrintInfo(ctmListViewItem);
            filename = printInfo.fileName;
            dateTime = printInfo.dateTime;
            cameraName = printInfo.cameraName;
            shutterSpeed = printInfo.shutterSpeed;
            iris = printInfo.fsTop;
            sensitivity = printInfo.isoSensitivity;
            exposureRevision = printInfo.exposureRevision;
            focalLength = printInfo.focalLength;

            setImageRotate(ctmListViewItem.imageFileInfoItem.imageFileInfo);
            printInfo = null;
        }

        /// <summary>
        /// Swaps width and height in place through the ref argument.
        /// </summary>
        public static void ChangeWidthHeight(ref CGSize size)
        {
            int w = (int)size.Width;
            size.Width = size.Height;
            size.Height = w;
        }

        public static void ChangeWidthHeight(ref uint width, ref uint height)
        {
            uint w = width;
            width = height;
            height = w;
        }

        /// <summary>
        /// Rotation is decided per format. For X3F files, the internal rate-angle tag is read, only
        /// 90 or 270 counts, and a failed read leaves no rotation. Other files rotate when the
        /// orientation tag is nonzero, outside the TOP_LEFT to BOTTOM_LEFT range, and inside the
        /// LEFT_TOP to LEFT_BOTTOM range.
        /// </summary>
        private void setImageRotate(ImageFileInfo imageFileInfo)
        {
            uint uval = 0;
            ushort sVal = 0;
            // Reset first, so a picture without a matching tag ends up unrotated.
            bImageRotate = false;
            ImageRotateVal = 0;

            //検出
            imageFileInfo.getTagValue(EmTagID.TMID_Orientation, ref sVal);
            if (imageFileInfo.isX3F())
            {
                EmReturn ret = imageFileInfo.getTagValue(EmTagID.TMID_INTAERNAL_RATE_ANGLE, ref uval);
                if (ret == EmReturn.ERROR_NONE)
                {
                    if ((uval == 90) || (uval == 270))
                    {
                        bImageRotate = true;
                        ImageRotateVal = uval;
                    }
                }
            }
            else
            {
                if( (sVal != 0) &&
                    (!((ushort)PictureOrientation.TOP_LEFT <= sVal && (ushort)PictureOrientation.BOTTOM_LEFT >= sVal)) &&
                    ((ushort)PictureOrientation.LEFT_TOP <= sVal && (ushort)PictureOrientation.LEFT_BOTTOM >= sVal))
                {
                    bImageRotate = true;
                    ImageRotateVal = uval;
                }
            }
        }
    }
}
