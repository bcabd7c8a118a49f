/*
 * Connects the app's print and font features to a native helper library, whose handle comes from
 * MacOSUtilsMgr. initializeDll binds the static delegate fields once per process, and every public
 * static wrapper calls it first, then either invokes its delegate or falls back. The single-value
 * shared-settings getters return 0, null or Portrait when an export is missing; the composite
 * getters and the print-building calls throw InvalidProgramException instead. Managed inputs, both
 * CoreGraphics geometry and the app's print settings objects, are converted to flat PF structs,
 * copied into CoTaskMem, passed as pointers and freed right after the native call returns. An
 * instance only holds a snapshot of paper name, size, margins, orientation and imageable bounds,
 * which SharedPrintInfo fills from the library.
 */
using System;
using System.Runtime.InteropServices;
using UIKit;
using ObjCRuntime;

using CoreGraphics;
using CoreImage;
using CoreVideo;
using Foundation;

using LanveNor.Manager.ImageProcessingManager;
using LanveNor.Ui.Forms;

namespace LanveNor.Ui
{
    /// <summary>
    /// Instances carry plain print-setting values, while all library access goes through static
    /// members that share one process-wide set of delegates.
    /// </summary>
    public class NSPrintInfo : NSObject
    {
        /// <summary>
        /// Flat copy of CGRect with every component widened to double, so the marshalled layout
        /// does not depend on the platform width of NFloat. The fields are private because they are
        /// only written by the constructor and then copied out by Marshal.StructureToPtr.
        /// </summary>
        public struct PFRect
        {
            /// <summary>
            /// Declaration order X, Y, Width, Height is the memory order StructureToPtr writes, so
            /// reordering or retyping these fields changes what the native side receives. The same
            /// holds for every PF struct in this class.
            /// </summary>
            private double X;
            private double Y;
            private double Width;
            private double Height;

            public PFRect(double x, double y, double w, double h)
            {
                this.X = x;
                this.Y = y;
                this.Width = w;
                this.Height = h;
            }
        }
        public struct PFPoint
        {
            private double X;
            private double Y;

            public PFPoint(double x, double y)
            {
                this.X = x;
                this.Y = y;
            }
        }
        public struct PFSize
        {
            private double Width;
            private double Height;

            public PFSize(double w, double h)
            {
                this.Width = w;
                this.Height = h;
            }
        }
        /// <summary>
        /// Marshal-ready copy of a PrintSizeInfo. PrintSizeInfoToPF casts FontSize and FitPaperSize
        /// to int before they reach this constructor.
        /// </summary>
        public struct PFPrintSizeInfo
        {
            private int HeightCount;
            private int WidthCount;
            private int Total;
            private float Height;
            private float Width;
            private int FontSize;
            private int FitPaperSize;

            public PFPrintSizeInfo(int heightCount, int widthCount, int total, float height, float width, int fontSize, int fitPaperSize)
            {
                this.HeightCount = heightCount;
                this.WidthCount = widthCount;
                this.Total = total;
                this.Height = height;
                this.Width = width;
                this.FontSize = fontSize;
                this.FitPaperSize = fitPaperSize;
            }
        }
        /// <summary>
        /// Native form of PrintDialogInfo. Booleans become 0 or 1, the font is reduced to its name
        /// and point size, and the color is split into four double components.
        /// </summary>
        public struct PFPrintDialogInfo
        {
            private int IsBaseInfo;
            private int IsPhotoInfo;
            private string FontName;
            private double FontPointSize;
            private int PrintPositionInfo;
            private double AttributeColorR;
            private double AttributeColorG;
            private double AttributeColorB;
            private double AttributeColorA;
            private int AttrUnderLinePtn;
            private int AttrStrokeOut;
            private int IsAttrIsItaric;
            private int IsAttrIsBold;

            public PFPrintDialogInfo(bool bBaseInfo, bool bPhotoInfo, UIFont font, int printPositionInfo, UIColor color, int attrUnderLinePtn, int attrStrokeOut, bool bAttrIsItaric, bool bAttrIsBold)
            {
                this.IsBaseInfo = Convert.ToInt32(bBaseInfo);
                this.IsPhotoInfo = Convert.ToInt32(bPhotoInfo);
                // font must not be null: reading Name on a null font throws NullReferenceException
                // before anything is marshalled. The same applies to color two lines below.
                this.FontName = font.Name;
                this.FontPointSize = (double)font.PointSize;
                this.PrintPositionInfo = (int)printPositionInfo;
                NFloat r, g, b, a;
                // GetRGBA splits the UIColor into red, green, blue and alpha. Opaque red, for
                // example, gives the four fields 1, 0, 0, 1.
                color.GetRGBA(out r, out g, out b, out a);
                this.AttributeColorR = (double)r;
                this.AttributeColorG = (double)g;
                this.AttributeColorB = (double)b;
                this.AttributeColorA = (double)a;
                this.AttrUnderLinePtn = attrUnderLinePtn;
                this.AttrStrokeOut = attrStrokeOut;
                this.IsAttrIsItaric = Convert.ToInt32(bAttrIsItaric);
                this.IsAttrIsBold = Convert.ToInt32(bAttrIsBold);
            }
        }
        /// <summary>
        /// Uses the same font, color and attribute encoding as PFPrintDialogInfo, plus the header
        /// or footer text itself.
        /// </summary>
        public struct PFPrintDialogHeadFoot
        {
            private string Message;
            private string FontName;
            private double FontPointSize;
            private int PrintPositionHeadFoot;
            private double AttributeColorR;
            private double AttributeColorG;
            private double AttributeColorB;
            private double AttributeColorA;
            private int AttrUnderLinePtn;
            private int AttrStrokeOut;
            private int IsAttrIsItaric;
            private int IsAttrIsBold;

            public PFPrintDialogHeadFoot(string message, UIFont font, int printPositionHeadFoot, UIColor color, int attrUnderLinePtn, int attrStrokeOut, bool bAttrIsItaric, bool bAttrIsBold)
            {
                this.Message = message;
                this.FontName = font.Name;
                this.FontPointSize = (double)font.PointSize;
                this.PrintPositionHeadFoot = (int)printPositionHeadFoot;
                NFloat r, g, b, a;
                color.GetRGBA(out r, out g, out b, out a);
                this.AttributeColorR = (double)r;
                this.AttributeColorG = (double)g;
                this.AttributeColorB = (double)b;
                this.AttributeColorA = (double)a;
                this.AttrUnderLinePtn = attrUnderLinePtn;
                this.AttrStrokeOut = attrStrokeOut;
                this.IsAttrIsItaric = Convert.ToInt32(bAttrIsItaric);
                this.IsAttrIsBold = Convert.ToInt32(bAttrIsBold);
            }
        }
        /// <summary>
        /// Top-level settings block for InitializeDrawInfo. The dialog-info and header/footer
        /// structs are embedded by value, so StructureToPtr writes the whole block into one
        /// allocation.
        /// </summary>
        public struct PFPrintDialogParam
        {
            private int PrintSizeInfoIndex;
            private int IsAutoReturn;
            private int IsAutoCrop;
            private int IsSameImagePrint;
            private int SameImagePrintCnt;
            private int IsInfoPrint;
            private PFPrintDialogInfo PrintDialogInfo;
            private int IsHeaderFooterPrint;
            private PFPrintDialogHeadFoot PrintDialogHeadFoot;
            private int CurrentPageNo;

            public PFPrintDialogParam(int printSizeInfoIndex, bool bAutoReturn, bool bAutoCrop, bool bSameImagePrint, int sameImagePrintCnt, bool bInfoPrint, PFPrintDialogInfo printDialogInfo, bool bHeaderFooterPrint, PFPrintDialogHeadFoot printDialogHeadFoot, int currentPageNo)
            {
                // Flags are stored as 0 or 1. The count and page number arrive already cast to int
                // by PrintDialogParamToPF.
                this.PrintSizeInfoIndex = printSizeInfoIndex;
                this.IsAutoReturn = Convert.ToInt32(bAutoReturn);
                this.IsAutoCrop = Convert.ToInt32(bAutoCrop);
                this.IsSameImagePrint = Convert.ToInt32(bSameImagePrint);
                this.SameImagePrintCnt = sameImagePrintCnt;
                this.IsInfoPrint = Convert.ToInt32(bInfoPrint);
                this.PrintDialogInfo = printDialogInfo;
                this.IsHeaderFooterPrint = Convert.ToInt32(bHeaderFooterPrint);
                this.PrintDialogHeadFoot = printDialogHeadFoot;
                this.CurrentPageNo = currentPageNo;
            }
        }
        /// <summary>
        /// Image size plus three caption strings, taken from PictureInfo's getter methods in base,
        /// camera, photo order.
        /// </summary>
        public struct PFPictureInfo
        {
            private PFSize ImageSize;
            private string String1Base;
            private string String2Camera;
            private string String3Photo;

            public PFPictureInfo(PFSize imageSize, string string1Base, string string2Camera, string string3Photo)
            {
                this.ImageSize = imageSize;
                this.String1Base = string1Base;
                this.String2Camera = string2Camera;
                this.String3Photo = string3Photo;
            }
        }
        /// <summary>
        /// Measured header/footer text size and its drawing rectangle, both in double-based PF
        /// form.
        /// </summary>
        public struct PFPrintDialogHeadFootOutSize
        {
            private PFSize MessageSize;
            private PFRect MessageDrawRect;

            public PFPrintDialogHeadFootOutSize(PFSize messageSize, PFRect messageDrawRect)
            {
                this.MessageSize = messageSize;
                this.MessageDrawRect = messageDrawRect;
            }
        }

        /// <summary>
        /// Delegate signatures for the library's exports. The attribute lets the runtime call them
        /// as native function pointers. One type is shared by every export with the same shape; for
        /// example, type 3 serves all the double-returning getters.
        /// </summary>
        [MonoNativeFunctionWrapper]
        private delegate int ProcDelegateFuncType1();
        [MonoNativeFunctionWrapper]
        private delegate nint ProcDelegateFuncType2();
        [MonoNativeFunctionWrapper]
        private delegate double ProcDelegateFuncType3();
        [MonoNativeFunctionWrapper]
        private delegate void ProcDelegateFuncType4(string str);
        [MonoNativeFunctionWrapper]
        private delegate int ProcDelegateFuncType5(nint frame, int AllPageCount, float PrintOnePageHeight, int PaperOrientaiton);
        /// <summary>
        /// Pointer-taking signatures receive the address of a CoTaskMem block filled by one of the
        /// AllocCoTask helpers below.
        /// </summary>
        [MonoNativeFunctionWrapper]
        private delegate int ProcDelegateFuncType6(nint structData);
        [MonoNativeFunctionWrapper]
        private delegate int ProcDelegateFuncType7(int data);
        [MonoNativeFunctionWrapper]
        private delegate int ProcDelegateFuncType8(nint baseAddress, uint width, uint height, uint pixelFormatType, uint bytesPerRaw, uint index);
        [MonoNativeFunctionWrapper]
        private delegate int ProcDelegateFuncType9(nint structData1, nint structData2, int val1, int val2);
        [MonoNativeFunctionWrapper]
        private delegate int ProcDelegateFuncType10(nint structData1, nint structData2, nint structData3, nint structData4);
        /// <summary>
        /// The font record is passed by reference, so the native side works on the caller's
        /// variable rather than a returned value.
        /// </summary>
        [MonoNativeFunctionWrapper]
        private delegate int ProcDelegateFuncType11(ref DATA_FONT_AND_COLOR data);
        [MonoNativeFunctionWrapper]
        private delegate int ProcDelegateFuncType12(long nsWindowLevel);

        /// <summary>
        /// Per-instance snapshot of print settings. These fields change only through the properties
        /// and are never refreshed from the library on their own.
        /// </summary>
        private string _LocalizedPaperName;
        private CGSize _PaperSize;
        private NSPaperOrientation _Orientation;
        private CGRect _Margin;
        private CGRect _ImageablePageBounds;

        /// <summary>
        /// Process-wide library handle. Once it is non-null, initializeDll does not run again, even
        /// if the load failed.
        /// </summary>
        private static UnManagedDll hdlMacOSUtilsDll = null;

        /// <summary>
        /// Native entry points shared by all instances. They stay null when the library fails to
        /// load or an export is not found, which is why the wrappers test them before every call.
        /// </summary>
        private static ProcDelegateFuncType1? DllFinalize = null;
        private static ProcDelegateFuncType1? DllShowPageLayout = null;
        private static ProcDelegateFuncType1? DllRunPrintOperation = null;
        private static ProcDelegateFuncType2? DllGetSharedLocalizedPaperName = null;
        private static ProcDelegateFuncType3? DllGetSharedPaperSizeWidth = null;
        private static ProcDelegateFuncType3? DllGetSharedPaperSizeHeight = null;
        private static ProcDelegateFuncType3? DllGetSharedLeftMargin = null;
        private static ProcDelegateFuncType3? DllGetSharedTopMargin = null;
        private static ProcDelegateFuncType3? DllGetSharedRightMargin = null;
        private static ProcDelegateFuncType3? DllGetSharedBottomMargin = null;
        private static ProcDelegateFuncType1? DllGetSharedOrientation = null;
        private static ProcDelegateFuncType3? DllGetSharedImageablePageBoundsLeft = null;
        private static ProcDelegateFuncType3? DllGetSharedImageablePageBoundsTop = null;
        private static ProcDelegateFuncType3? DllGetSharedImageablePageBoundsWidth = null;
        private static ProcDelegateFuncType3? DllGetSharedImageablePageBoundsHeight = null;
        private static ProcDelegateFuncType4? DllSetArg = null;
        private static ProcDelegateFuncType5? DllCreateCtmNSViewPrintAll = null;
        private static ProcDelegateFuncType1? DllCreateCtmNSViewPrintEach = null;
        private static ProcDelegateFuncType6? DllSetAutoCropedRectEach = null;
        private static ProcDelegateFuncType7? DllSetOwnRowY = null;
        private static ProcDelegateFuncType7? DllSetOwnColumnX = null;
        private static ProcDelegateFuncType6? DllSetOwnPrintSizeInfo = null;
        private static ProcDelegateFuncType6? DllSetCtmNSViewPrintEachFrame = null;
        private static ProcDelegateFuncType9? DllInitializeDrawInfo = null;
        private static ProcDelegateFuncType1? DllAddViewPrintEachToAll = null;
        private static ProcDelegateFuncType8? DllSetPixelBuffer = null;
        private static ProcDelegateFuncType10? DllInitalizePrintHeaderFooter = null;
        private static ProcDelegateFuncType11? DllInitPrintFont = null;
        private static ProcDelegateFuncType12? DllStartFontSetting = null;
        private static ProcDelegateFuncType11? DllTerminateFontSetting = null;

        public string LocalizedPaperName { get { return _LocalizedPaperName; } set { _LocalizedPaperName = value; } }
        public CGSize PaperSize { get { return _PaperSize;  } set { _PaperSize = value; } }
        public NSPaperOrientation Orientation { get { return _Orientation;  } set { _Orientation = value; } }
        public CGRect Margin { get { return _Margin;  } set { _Margin = value; } }
        /// <summary>
        /// Top and left read the origin, while bottom and right read the raw margin values in the
        /// height and width slots.
        /// </summary>
        public NFloat TopMargin { get { return _Margin.Top; } }
        public NFloat LeftMargin { get { return _Margin.Left; } }
        public NFloat BottomMargin { get { return _Margin.Height; } }
        public NFloat RightMargin { get { return _Margin.Width; } }
        public CGRect ImageablePageBounds { get { return _ImageablePageBounds;  } set { _ImageablePageBounds = value; } }

        /// <summary>
        /// Each read builds a new instance and queries the library for every value. It throws
        /// InvalidProgramException when the paper size, margin or imageable-bounds exports are
        /// missing. A missing name or orientation export only yields null or Portrait.
        /// </summary>
        public static NSPrintInfo SharedPrintInfo { 
            get {
                NSPrintInfo ret = new NSPrintInfo();

                ret.LocalizedPaperName = GetSharedLocalizedPaperName();
                ret.PaperSize = GetSharedPaperSize();
                ret.Margin = GetSharedMargin();
                ret.Orientation = GetSharedOrientation();
                ret.ImageablePageBounds = GetSharedImageablePageBounds();

                return ret;
            }
        }

        /// <summary>
        /// Creating any instance binds the library and delegates before the object is used.
        /// </summary>
        public NSPrintInfo()
        {
            initializeDll();
        }

        /// <summary>
        /// Copies the five setting values from info. CGSize and CGRect are value types, so later
        /// changes to info do not reach this copy. info must not be null.
        /// </summary>
        public NSPrintInfo(NSPrintInfo info)
        {
            initializeDll();
            this.LocalizedPaperName = info.LocalizedPaperName;
            this.PaperSize = info.PaperSize;
            this.Orientation = info.Orientation;
            this.Margin = info.Margin;
            this.ImageablePageBounds = info.ImageablePageBounds;
        }

        /// <summary>
        /// The CGToPF overloads widen NFloat components to double. For example, CGRect(10, 20, 300,
        /// 400) becomes a PFRect holding 10.0, 20.0, 300.0 and 400.0.
        /// </summary>
        public static PFRect CGToPF(CGRect val)
        {
            return new PFRect((double)val.X, (double)val.Y, (double)val.Width, (double)val.Height);
        }
        /// <summary>
        /// Allocates CoTaskMem sized for the struct and copies the converted value into it. The
        /// caller owns the returned pointer and must release it with Marshal.FreeCoTaskMem; each
        /// wrapper below that uses these helpers does so right after its native call.
        /// </summary>
        public static nint AllocCoTaskPFRectPtr(CGRect val)
        {
            PFRect tmp = CGToPF(val);
            nint ret = Marshal.AllocCoTaskMem(Marshal.SizeOf(typeof(PFRect)));
            // fDeleteOld is false because the block was just allocated and holds no earlier
            // structure whose contents would need releasing.
            Marshal.StructureToPtr(tmp, ret, false);
            return ret;
        }
        public static PFPoint CGToPF(CGPoint val)
        {
            return new PFPoint((double)val.X, (double)val.Y);
        }
        public static nint AllocCoTaskPFPointPtr(CGPoint val)
        {
            PFPoint tmp = CGToPF(val);
            nint ret = Marshal.AllocCoTaskMem(Marshal.SizeOf(typeof(PFPoint)));
            Marshal.StructureToPtr(tmp, ret, false);
            return ret;
        }
        public static PFSize CGToPF(CGSize val)
        {
            return new PFSize((double)val.Width, (double)val.Height);
        }
        public static nint AllocCoTaskPFSizePtr(CGSize val)
        {
            PFSize tmp = CGToPF(val);
            nint ret = Marshal.AllocCoTaskMem(Marshal.SizeOf(typeof(PFPoint)));
            Marshal.StructureToPtr(tmp, ret, false);
            return ret;
        }
        /// <summary>
        /// A null PrintSizeInfo yields a zeroed struct rather than an exception, so the native side
        /// receives zero counts, sizes and flags.
        /// </summary>
        public static PFPrintSizeInfo PrintSizeInfoToPF(PrintSizeInfo val)
        {
            if (val == null)
            {
                return default(PFPrintSizeInfo);
            }
            return new PFPrintSizeInfo(
                val.HeightCount,
                val.WidthCount,
                val.Total,
                val.Height,
                val.Width,
                (int)val.FontSize,
                (int)val.FitPaperSize
            );
        }
        public static nint AllocCoTaskPFPrintSizeInfoPtr(PrintSizeInfo val)
        {
            PFPrintSizeInfo tmp = PrintSizeInfoToPF(val);
            nint ret = Marshal.AllocCoTaskMem(Marshal.SizeOf(typeof(PFPrintSizeInfo)));
            Marshal.StructureToPtr(tmp, ret, false);
            return ret;
        }
        /// <summary>
        /// Null yields a default struct with a null FontName and zero numbers. Otherwise the struct
        /// constructor reads CharFont and AttributeColor, so both must be set.
        /// </summary>
        public static PFPrintDialogInfo PrintDialogInfoToPF(PrintDialogInfo val)
        {
            if (val == null)
            {
                return default(PFPrintDialogInfo);
            }
            return new PFPrintDialogInfo(
                val.bBaseInfo,
                val.bPhotoInfo,
                val.CharFont,
                (int)val.PrintPositionInfo,
                val.AttributeColor,
                val.AttrUnderLinePtn,
                val.AttrStrokeOut,
                val.AttrIsItaric,
                val.AttrIsBold
            );
        }
        public static nint AllocCoTaskPFPrintDialogInfoPtr(PrintDialogInfo val)
        {
            PFPrintDialogInfo tmp = PrintDialogInfoToPF(val);
            nint ret = Marshal.AllocCoTaskMem(Marshal.SizeOf(typeof(PFPrintDialogInfo)));
            Marshal.StructureToPtr(tmp, ret, false);
            return ret;
        }
        /// <summary>
        /// Same null rule as PrintDialogInfoToPF: the default struct has null Message and FontName
        /// and zero numbers.
        /// </summary>
        public static PFPrintDialogHeadFoot PrintDialogHeadFootToPF(PrintDialogHeadFoot val)
        {
            if (val == null)
            {
                return default(PFPrintDialogHeadFoot);
            }
            return new PFPrintDialogHeadFoot(
                val.Message,
                val.CharFont,
                (int)val.PrintPositionHeadFoot,
                val.AttributeColor,
                val.AttrUnderLinePtn,
                val.AttrStrokeOut,
                val.AttrIsItaric,
                val.AttrIsBold
            );
        }
        public static nint AllocCoTaskPFPrintDialogHeadFootPtr(PrintDialogHeadFoot val)
        {
            PFPrintDialogHeadFoot tmp = PrintDialogHeadFootToPF(val);
            nint ret = Marshal.AllocCoTaskMem(Marshal.SizeOf(typeof(PFPrintDialogHeadFoot)));
            Marshal.StructureToPtr(tmp, ret, false);
            return ret;
        }
        /// <summary>
        /// The nested dialog info and header/footer go through their own converters, so a null
        /// child becomes a zeroed nested struct while the parent keeps its own flags. bAutoClop
        /// feeds the IsAutoCrop slot.
        /// </summary>
        public static PFPrintDialogParam PrintDialogParamToPF(PrintDialogParam val)
        {
            if (val == null)
            {
                return default(PFPrintDialogParam);
            }
            return new PFPrintDialogParam(
                val.PrintSizeInfoIndex,
                val.bAutoReturn,
                val.bAutoClop,
                val.bSameImagePrint,
                (int)val.SameImagePrintCnt,
                val.bInfoPrint,
                PrintDialogInfoToPF(val.PrintDialogInfo),
                val.bHeaderFooterPrint,
                PrintDialogHeadFootToPF(val.PrintDialogHeadFoot),
                (int)val.CurrentPageNo
            );
        }
        public static nint AllocCoTaskPFPrintDialogParamPtr(PrintDialogParam val)
        {
            PFPrintDialogParam tmp = PrintDialogParamToPF(val);
            nint ret = Marshal.AllocCoTaskMem(Marshal.SizeOf(typeof(PFPrintDialogParam)));
            Marshal.StructureToPtr(tmp, ret, false);
            return ret;
        }
        /// <summary>
        /// Captions come from getter methods rather than fields, in the same base, camera, photo
        /// order as the struct layout.
        /// </summary>
        public static PFPictureInfo PictureInfoToPF(PictureInfo val)
        {
            if (val == null)
            {
                return default(PFPictureInfo);
            }
            return new PFPictureInfo(
                CGToPF(val.ImageSize),
                val.GetString1Base(),
                val.GetString2Camera(),
                val.GetString3Pooto()
            );
        }
        public static nint AllocCoTaskPFPictureInfoPtr(PictureInfo val)
        {
            PFPictureInfo tmp = PictureInfoToPF(val);
            nint ret = Marshal.AllocCoTaskMem(Marshal.SizeOf(typeof(PFPictureInfo)));
            Marshal.StructureToPtr(tmp, ret, false);
            return ret;
        }
        /// <summary>
        /// Converts the measured size and draw rectangle with the CGToPF overloads; null gives a
        /// zeroed pair.
        /// </summary>
        public static PFPrintDialogHeadFootOutSize PrintDialogHeadFootOutSizeToPF(PrintDialogHeadFootOutSize val)
        {
            if (val == null)
            {
                return default(PFPrintDialogHeadFootOutSize);
            }
            return new PFPrintDialogHeadFootOutSize(
                CGToPF(val.MessageSize),
                CGToPF(val.MessageDrawRect)
            );
        }
        public static nint AllocCoTaskPFPrintDialogHeadFootOutSizePtr(PrintDialogHeadFootOutSize val)
        {
            PFPrintDialogHeadFootOutSize tmp = PrintDialogHeadFootOutSizeToPF(val);
            nint ret = Marshal.AllocCoTaskMem(Marshal.SizeOf(typeof(PFPrintDialogHeadFootOutSize)));
            Marshal.StructureToPtr(tmp, ret, false);
            return ret;
        }

        /// <summary>
        /// Binds the library once per process. Later calls see a non-null handle and return at
        /// once, which lets every wrapper call this at its start.
        /// </summary>
        public static void initializeDll()
        {
            if (hdlMacOSUtilsDll == null)
            {
                hdlMacOSUtilsDll = MacOSUtilsMgr.GetDllHandle();

                // When the module handle is zero, the handle object is still kept. All delegates
                // then stay null for the rest of the process, and each wrapper takes its fallback
                // or throw path.
                if (true == hdlMacOSUtilsDll.ipModuleHandle.Equals(IntPtr.Zero))
                {
                    Console.WriteLine("libMacOSUtils.dylib load error");
                    return;
                }

                // The library's Initialize export runs before any other export is bound. Its
                // result is ignored, and it is not stored in a field.
                ProcDelegateFuncType1? procDelegate01 = hdlMacOSUtilsDll.GetProcDelegate<ProcDelegateFuncType1>("Initialize");
                if (procDelegate01 != null)
                {
                    procDelegate01();
                }

                DllShowPageLayout = hdlMacOSUtilsDll.GetProcDelegate<ProcDelegateFuncType1>("ShowPageLayout");
                DllRunPrintOperation = hdlMacOSUtilsDll.GetProcDelegate<ProcDelegateFuncType1>("RunPrintOperation");
                DllGetSharedLocalizedPaperName = hdlMacOSUtilsDll.GetProcDelegate<ProcDelegateFuncType2>("GetSharedLocalizedPaperName");
                DllGetSharedPaperSizeWidth = hdlMacOSUtilsDll.GetProcDelegate<ProcDelegateFuncType3>("GetSharedPaperSizeWidth");
                DllGetSharedPaperSizeHeight = hdlMacOSUtilsDll.GetProcDelegate<ProcDelegateFuncType3>("GetSharedPaperSizeHeight");
                DllGetSharedLeftMargin = hdlMacOSUtilsDll.GetProcDelegate<ProcDelegateFuncType3>("GetSharedLeftMargin");
                DllGetSharedTopMargin = hdlMacOSUtilsDll.GetProcDelegate<ProcDelegateFuncType3>("GetSharedTopMargin");
                DllGetSharedRightMargin = hdlMacOSUtilsDll.GetProcDelegate<ProcDelegateFuncType3>("GetSharedRightMargin");
                DllGetSharedBottomMargin = hdlMacOSUtilsDll.GetProcDelegate<ProcDelegateFuncType3>("GetSharedBottomMargin");
                DllGetSharedOrientation = hdlMacOSUtilsDll.GetProcDelegate<ProcDelegateFuncType1>("GetSharedOrientation");
                DllGetSharedImageablePageBoundsLeft = hdlMacOSUtilsDll.GetProcDelegate<ProcDelegateFuncType3>("GetSharedImageablePageBoundsLeft");
                DllGetSharedImageablePageBoundsTop = hdlMacOSUtilsDll.GetProcDelegate<ProcDelegateFuncType3>("GetSharedImageablePageBoundsTop");
                DllGetSharedImageablePageBoundsWidth = hdlMacOSUtilsDll.GetProcDelegate<ProcDelegateFuncType3>("GetSharedImageablePageBoundsWidth");
                DllGetSharedImageablePageBoundsHeight = hdlMacOSUtilsDll.GetProcDelegate<ProcDelegateFuncType3>("GetSharedImageablePageBoundsHeight");
                DllCreateCtmNSViewPrintAll = hdlMacOSUtilsDll.GetProcDelegate<ProcDelegateFuncType5>("CreateCtmNSViewPrintAll");
                DllCreateCtmNSViewPrintEach = hdlMacOSUtilsDll.GetProcDelegate<ProcDelegateFuncType1>("CreateCtmNSViewPrintEach");
                DllSetAutoCropedRectEach = hdlMacOSUtilsDll.GetProcDelegate<ProcDelegateFuncType6>("SetAutoCropedRectEach");
                DllSetOwnRowY = hdlMacOSUtilsDll.GetProcDelegate<ProcDelegateFuncType7>("SetOwnRowY");
                DllSetOwnColumnX = hdlMacOSUtilsDll.GetProcDelegate<ProcDelegateFuncType7>("SetOwnColumnX");
                DllSetOwnPrintSizeInfo = hdlMacOSUtilsDll.GetProcDelegate<ProcDelegateFuncType6>("SetOwnPrintSizeInfo");
                DllSetCtmNSViewPrintEachFrame = hdlMacOSUtilsDll.GetProcDelegate<ProcDelegateFuncType6>("SetCtmNSViewPrintEachFrame");
                DllInitializeDrawInfo = hdlMacOSUtilsDll.GetProcDelegate<ProcDelegateFuncType9>("InitializeDrawInfo");
                DllAddViewPrintEachToAll = hdlMacOSUtilsDll.GetProcDelegate<ProcDelegateFuncType1>("AddViewPrintEachToAll");
                DllSetPixelBuffer = hdlMacOSUtilsDll.GetProcDelegate<ProcDelegateFuncType8>("SetPixelBuffer");
                DllInitalizePrintHeaderFooter = hdlMacOSUtilsDll.GetProcDelegate<ProcDelegateFuncType10>("InitalizePrintHeaderFooter");
                DllInitPrintFont = hdlMacOSUtilsDll.GetProcDelegate<ProcDelegateFuncType11>("InitPrintFont");
                DllStartFontSetting = hdlMacOSUtilsDll.GetProcDelegate<ProcDelegateFuncType12>("StartFontSetting");
                DllTerminateFontSetting = hdlMacOSUtilsDll.GetProcDelegate<ProcDelegateFuncType11>("TerminateFontSetting");
            }
        }

        /// <summary>
        /// Returns the native result, or -1 when the export is unavailable.
        /// </summary>
        public static int ShowPageLayout()
        {
            initializeDll();

            int ret = -1;
            if (DllShowPageLayout != null)
            {
                ret = DllShowPageLayout();
            }
            return ret;
        }

        /// <summary>
        /// Same contract as ShowPageLayout: the native result, or -1 without the export.
        /// </summary>
        public static int RunPrintOperation()
        {
            initializeDll();

            int ret = -1;

            if (DllRunPrintOperation != null)
            {
                ret = DllRunPrintOperation();
            }

            return ret;
        }

        /// <summary>
        /// The export returns a pointer to UTF-8 text, which is copied into a managed string. A
        /// zero pointer or a missing export gives null.
        /// </summary>
        public static string GetSharedLocalizedPaperName()
        {
            initializeDll();

            string ret = null;
            if (DllGetSharedLocalizedPaperName != null)
            {
                nint ptr = DllGetSharedLocalizedPaperName();
                if (false == ptr.Equals(IntPtr.Zero))
                {
                    ret = Marshal.PtrToStringUTF8(ptr);
                }
            }
            return ret;
        }
        /// <summary>
        /// This throws, rather than returning a zero size, when the width or height export is
        /// unavailable, unlike the single-value getters below, which return 0.
        /// </summary>
        public static CGSize GetSharedPaperSize()
        {
            initializeDll();

            if (DllGetSharedPaperSizeWidth != null && DllGetSharedPaperSizeHeight != null)
            {
                // Width comes from the delegate directly, while height goes through
                // GetSharedPaperSizeHeight, which calls initializeDll again and rechecks its
                // delegate before reading the same export.
                return new CGSize(DllGetSharedPaperSizeWidth(), GetSharedPaperSizeHeight());
            }
            throw new InvalidProgramException("[[NSPrintInfo:GetSharedPaperSize] libMacOSUtils.dylib load error");
        }
        /// <summary>
        /// The single-value getters return 0 when their export is missing, so a 0 result cannot be
        /// told apart from a real zero reading.
        /// </summary>
        public static double GetSharedPaperSizeWidth()
        {
            initializeDll();

            double ret = 0;
            if (DllGetSharedPaperSizeWidth != null)
            {
                ret = DllGetSharedPaperSizeWidth();
            }
            return ret;
        }
        public static double GetSharedPaperSizeHeight()
        {
            initializeDll();

            double ret = 0;
            if (DllGetSharedPaperSizeHeight != null)
            {
                ret = DllGetSharedPaperSizeHeight();
            }
            return ret;
        }
        /// <summary>
        /// Packs left and top into the rect origin, and right and bottom into Width and Height. For
        /// example, margins left 72, top 36, right 54, bottom 18 give CGRect(72, 36, 54, 18), which
        /// RightMargin and BottomMargin read back as 54 and 18.
        /// </summary>
        public static CGRect GetSharedMargin()
        {
            initializeDll();

            if (DllGetSharedLeftMargin != null && DllGetSharedTopMargin != null && DllGetSharedRightMargin != null && DllGetSharedBottomMargin != null)
            {
                return new CGRect(DllGetSharedLeftMargin(), DllGetSharedTopMargin(), DllGetSharedRightMargin(), DllGetSharedBottomMargin());
            }
            throw new InvalidProgramException("[[NSPrintInfo:GetSharedMargin] libMacOSUtils.dylib load error");
        }
        public static double GetSharedLeftMargin()
        {
            initializeDll();

            double ret = 0;
            if (DllGetSharedLeftMargin != null)
            {
                ret = DllGetSharedLeftMargin();
            }
            return ret;
        }
        public static double GetSharedTopMargin()
        {
            initializeDll();

            double ret = 0;
            if (DllGetSharedTopMargin != null)
            {
                ret = DllGetSharedTopMargin();
            }
            return ret;
        }
        public static double GetSharedRightMargin()
        {
            initializeDll();

            double ret = 0;
            if (DllGetSharedRightMargin != null)
            {
                ret = DllGetSharedRightMargin();
            }
            return ret;
        }
        public static double GetSharedBottomMargin()
        {
            initializeDll();

            double ret = 0;
            if (DllGetSharedBottomMargin != null)
            {
                ret = DllGetSharedBottomMargin();
            }
            return ret;
        }
        /// <summary>
        /// Falls back to Portrait when the export is missing. Otherwise the native int is cast
        /// straight to the enum without a range check.
        /// </summary>
        public static NSPaperOrientation GetSharedOrientation()
        {
            initializeDll();

            NSPaperOrientation ret = NSPaperOrientation.Portrait;
            if (DllGetSharedOrientation != null)
            {
                ret = (NSPaperOrientation)DllGetSharedOrientation();
            }
            return ret;
        }
        /// <summary>
        /// Unlike the margin, the third and fourth values here come from the width and height
        /// exports, so the result is origin plus size.
        /// </summary>
        public static CGRect GetSharedImageablePageBounds()
        {
            initializeDll();

            if (DllGetSharedImageablePageBoundsLeft != null && DllGetSharedImageablePageBoundsTop != null && DllGetSharedImageablePageBoundsWidth != null && DllGetSharedImageablePageBoundsHeight != null)
            {
                return new CGRect(DllGetSharedImageablePageBoundsLeft(), DllGetSharedImageablePageBoundsTop(), DllGetSharedImageablePageBoundsWidth(), DllGetSharedImageablePageBoundsHeight());
            }
            throw new InvalidProgramException("[[NSPrintInfo:GetSharedImageablePageBounds] libMacOSUtils.dylib load error");
        }

        /// <summary>
        /// The frame is copied into a temporary PFRect block that lives only for the duration of
        /// the native call. Page count, page height and orientation, as its int value, pass by
        /// value.
        /// </summary>
        public static int CreateCtmNSViewPrintAll(CGRect frame, int AllPageCount, float PrintOnePageHeight, NSPaperOrientation PaperOrientaiton)
        {
            initializeDll();

            if (DllCreateCtmNSViewPrintAll != null)
            {
                nint ptrFrame = AllocCoTaskPFRectPtr(frame);
                int ret = DllCreateCtmNSViewPrintAll(ptrFrame, AllPageCount, PrintOnePageHeight, (int)PaperOrientaiton);
                Marshal.FreeCoTaskMem(ptrFrame);
                return ret;
            }
            throw new InvalidProgramException("[[NSPrintInfo:CreateCtmNSViewPrintAll] libMacOSUtils.dylib load error");
        }

        /// <summary>
        /// Returns the native result directly. Unlike ShowPageLayout, a missing export throws
        /// InvalidProgramException instead of returning -1, and every wrapper from here to the end
        /// of the class follows that rule.
        /// </summary>
        public static int CreateCtmNSViewPrintEach()
        {
            initializeDll();

            if (DllCreateCtmNSViewPrintEach != null)
            {
                return DllCreateCtmNSViewPrintEach();
            }
            throw new InvalidProgramException("[[NSPrintInfo:CreateCtmNSViewPrintEach] libMacOSUtils.dylib load error");
        }

        /// <summary>
        /// The rectangle is marshalled into a temporary block, freed once the native call returns.
        /// </summary>
        public static int SetAutoCropedRectEach(CGRect rect)
        {
            initializeDll();

            if (DllSetAutoCropedRectEach != null)
            {
                nint ptr = AllocCoTaskPFRectPtr(rect);
                int ret = DllSetAutoCropedRectEach(ptr);
                Marshal.FreeCoTaskMem(ptr);
                return ret;
            }
            throw new InvalidProgramException("[[NSPrintInfo:SetAutoCropedRectEach] libMacOSUtils.dylib load error");
        }

        /// <summary>
        /// Passes the row value through unchanged and returns the native result.
        /// </summary>
        public static int SetOwnRowY(int val)
        {
            initializeDll();

            if (DllSetOwnRowY != null)
            {
                return DllSetOwnRowY(val);
            }
            throw new InvalidProgramException("[[NSPrintInfo:SetOwnRowY] libMacOSUtils.dylib load error");
        }

        /// <summary>
        /// Passes the column value through unchanged and returns the native result.
        /// </summary>
        public static int SetOwnColumnX(int val)
        {
            initializeDll();

            if (DllSetOwnColumnX != null)
            {
                return DllSetOwnColumnX(val);
            }

            throw new InvalidProgramException("[[NSPrintInfo:SetOwnColumnX] libMacOSUtils.dylib load error");
        }

        /// <summary>
        /// A null param still reaches the native call, as a zeroed PFPrintSizeInfo.
        /// </summary>
        public static int SetOwnPrintSizeInfo(PrintSizeInfo param)
        {
            initializeDll();

            if (DllSetOwnPrintSizeInfo != null)
            {
                nint ptr = AllocCoTaskPFPrintSizeInfoPtr(param);
                int ret = DllSetOwnPrintSizeInfo(ptr);
                Marshal.FreeCoTaskMem(ptr);
                return ret;
            }
            throw new InvalidProgramException("[[NSPrintInfo:SetOwnPrintSizeInfo] libMacOSUtils.dylib load error");
        }

        /// <summary>
        /// Same temporary-rectangle pattern as SetAutoCropedRectEach.
        /// </summary>
        public static int SetCtmNSViewPrintEachFrame(CGRect rect)
        {
            initializeDll();

            if (DllSetCtmNSViewPrintEachFrame != null)
            {
                nint ptr = AllocCoTaskPFRectPtr(rect);
                int ret = DllSetCtmNSViewPrintEachFrame(ptr);
                Marshal.FreeCoTaskMem(ptr);
                return ret;
            }
            throw new InvalidProgramException("[[NSPrintInfo:SetCtmNSViewPrintEachFrame] libMacOSUtils.dylib load error");
        }

        /// <summary>
        /// Both settings blocks are allocated before the call and freed after it returns. A null
        /// param or picInfo arrives as a zeroed struct. The two booleans are passed as 0 or 1,
        /// separately from the flags inside param.
        /// </summary>
        public static int InitializeDrawInfo(PrintDialogParam param, PictureInfo picInfo, bool bParamAutoReturn, bool bParamAutoCrop)
        {
            initializeDll();

            if (DllInitializeDrawInfo != null)
            {
                nint ptr1 = AllocCoTaskPFPrintDialogParamPtr(param);
                nint ptr2 = AllocCoTaskPFPictureInfoPtr(picInfo);
                int ret = DllInitializeDrawInfo(ptr1, ptr2, Convert.ToInt32(bParamAutoReturn), Convert.ToInt32(bParamAutoCrop));
                Marshal.FreeCoTaskMem(ptr1);
                Marshal.FreeCoTaskMem(ptr2);
                return ret;
            }

            throw new InvalidProgramException("[[NSPrintInfo:InitializeDrawInfo] libMacOSUtils.dylib load error");
        }

        /// <summary>
        /// Returns the native result; takes no arguments.
        /// </summary>
        public static int AddViewPrintEachToAll()
        {
            initializeDll();

            if (DllAddViewPrintEachToAll != null)
            {
                return DllAddViewPrintEachToAll();
            }
            throw new InvalidProgramException("[[NSPrintInfo:AddViewPrintEachToAll] libMacOSUtils.dylib load error");
        }

        /// <summary>
        /// Renders the image through Core Image into a 32-bit ARGB pixel buffer. Its base address,
        /// size, format and row stride then go to the native side together with index. Returns -1
        /// for a null image without calling the library, -2 when the buffer is null, and otherwise
        /// the native result.
        /// </summary>
        public static int SetUIImage(UIImage uiImage, uint index)
        {
            initializeDll();

            if (DllSetPixelBuffer != null)
            {
                int ret = -1;
                if (uiImage != null)
                {
                    CIImage cimage = new CIImage(uiImage);
                    CIContext context = new CIContext();
                    // Buffer dimensions come from UIImage.Size truncated to whole numbers. For
                    // example, 640.6 by 480.2 gives a 640 by 480 buffer.
                    nint width = (nint)uiImage.Size.Width;
                    nint height = (nint)uiImage.Size.Height;
                    CVPixelBuffer pixelBuffer = new CVPixelBuffer(width, height, CVPixelFormatType.CV32ARGB);
                    if (pixelBuffer == null)
                    {
                        ret -= 1;
                        return ret;
                    }

                    context.Render(cimage, pixelBuffer);

                    // BaseAddress is read and handed over only while the buffer is locked, and the
                    // lock is released as soon as the native call returns. BytesPerRow is passed
                    // separately because a pixel buffer row can be longer than width times 4.
                    pixelBuffer.Lock(CVPixelBufferLock.None);
                    ret = DllSetPixelBuffer(pixelBuffer.BaseAddress, (uint)width, (uint)height, (uint)pixelBuffer.PixelFormatType, (uint)pixelBuffer.BytesPerRow, (uint)index);
                    pixelBuffer.Unlock(CVPixelBufferLock.None);
                }

                return ret;
            }
            throw new InvalidProgramException("[[NSPrintInfo:SetUIImage] libMacOSUtils.dylib load error");
        }

        /// <summary>
        /// Allocates four blocks: the header/footer settings, the measured text size, and the two
        /// page rectangles. All four are freed after the native call.
        /// </summary>
        public static int InitalizePrintHeaderFooter(PrintDialogHeadFoot printDialogHeadFoot, PrintDialogHeadFootOutSize printDialogHeadFootOutSize, CGRect onePageCurrentRect, CGRect onePageAllImageRect)
        {
            initializeDll();
            if (DllInitalizePrintHeaderFooter != null)
            {
                nint p1 = AllocCoTaskPFPrintDialogHeadFootPtr(printDialogHeadFoot);
                nint p2 = AllocCoTaskPFPrintDialogHeadFootOutSizePtr(printDialogHeadFootOutSize);
                nint p3 = AllocCoTaskPFRectPtr(onePageCurrentRect);
                nint p4 = AllocCoTaskPFRectPtr(onePageAllImageRect);
                int ret = DllInitalizePrintHeaderFooter(p1, p2, p3, p4);
                Marshal.FreeCoTaskMem(p1);
                Marshal.FreeCoTaskMem(p2);
                Marshal.FreeCoTaskMem(p3);
                Marshal.FreeCoTaskMem(p4);
                return ret;
            }
            throw new InvalidProgramException("[[NSPrintInfo:InitalizePrintHeaderFooter] libMacOSUtils.dylib load error");
        }

        /// <summary>
        /// Hands the font and color record to the native font setup by reference and returns the
        /// native result.
        /// </summary>
        public static int InitPrintFont(DATA_FONT_AND_COLOR data)
        {
            initializeDll();

            if (DllInitPrintFont != null)
            {
                return DllInitPrintFont(ref data);
            }
            throw new InvalidProgramException("[[NSPrintInfo:InitPrintFont] libMacOSUtils.dylib load error");
        }

        /// <summary>
        /// The window level is passed through unchanged as a 64-bit value.
        /// </summary>
        public static int StartFontSetting(long nsWindowLevel)
        {
            initializeDll();

            if (DllStartFontSetting != null)
            {
                return DllStartFontSetting(nsWindowLevel);
            }
            throw new InvalidProgramException("[[NSPrintInfo:StartFontSetting] libMacOSUtils.dylib load error");
        }

        /// <summary>
        /// outData is passed by reference, so anything the native side writes into the record lands
        /// in the caller's variable.
        /// </summary>
        public static int TerminateFontSetting(ref DATA_FONT_AND_COLOR outData)
        {
            initializeDll();

            if (DllTerminateFontSetting != null)
            {
                return DllTerminateFontSetting(ref outData);
            }
            throw new InvalidProgramException("[[NSPrintInfo:TerminateFontSetting] libMacOSUtils.dylib load error");
        }
    }
}
