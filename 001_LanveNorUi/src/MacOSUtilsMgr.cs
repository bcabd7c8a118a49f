/*
 * Binds a native macOS helper library to managed code. It loads libMacOSUtils.dylib from the app
 * bundle, resolves its named exports into static delegate fields, and exposes static wrappers that
 * pass a UIWindow's native object pointer and marshaled structs to those exports. intitializeFunc
 * must run before any wrapper is used. Until it runs, or if an export fails to resolve, the
 * function field stays null: a few wrappers then return -1, and the rest throw
 * InvalidProgramException. Events flow back from native code through static callback delegates.
 * Window events reach an IWindowDelegate recovered from a GCHandle, while close-review answers and
 * rate/color picks go to the AppDelegate.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using CoreGraphics;
using Foundation;
using ImageIO;
using ObjCRuntime;
using LanveNor.Common;
using LanveNor.Manager.ImageProcessingManager;
using LanveNor.Ui.Forms;
using UIKit;
using static LanveNor.Common.LanveNorUtility;
using Font = Microsoft.Maui.Font;

namespace LanveNor.Ui
{
    /// <summary>
    /// Instances carry no state. The loaded library handle, the resolved function delegates and the
    /// callback delegates are all static, so every caller in the process shares them.
    /// </summary>
    public class MacOSUtilsMgr
    {
        /// <summary>
        /// Bare file name of the native helper. GetDllHandle appends it to the bundle's
        /// Contents/MonoBundle folder to build the full load path.
        /// </summary>
        private const string sDllFileName = "libMacOSUtils.dylib";
        /// <summary>
        /// Cached library handle shared by all wrappers. Null means the library has not been loaded
        /// yet or the last attempt failed.
        /// </summary>
        private static UnManagedDll? hdlMacOSUtilsDll = null;

        #region Delegate
        /// <summary>
        /// Managed signatures that native code calls back into. The nint argument is the pointer
        /// form of the GCHandle given to SetWindowDelegate, which the callbacks turn back into an
        /// object.
        /// </summary>
        public delegate bool ManagedCallBack1(nint data);
        public delegate void ManagedCallBack2(nint data);
        public delegate bool ManagedCallBack4CloseReview();
        public delegate void ManagedCallBack4RateColorLabelControl(int mode, int index);
        /// <summary>
        /// These callback instances are held in static fields so they stay reachable for the life
        /// of the process. Native code keeps raw function pointers to them after SetWindowDelegate
        /// returns. If a delegate were collected, those pointers would no longer lead to live code.
        /// </summary>
        static ManagedCallBack1 _callBack4WindowShouldClose = new ManagedCallBack1(WindowShouldCloseDelegate);
        static ManagedCallBack2 _callBack4WindowDidMove = new ManagedCallBack2(WindowDidMoveDelegate);
        static ManagedCallBack2 _callBack4WindowDidBecomeKey = new ManagedCallBack2(WindowDidBecomeKeyDelegate);
        static ManagedCallBack2 _callBack4WindowWillClose = new ManagedCallBack2(WindowWillCloseDelegate);
        static ManagedCallBack2 _callBack4WindowDidResignKey = new ManagedCallBack2(WindowDidResignKeyDelegate);
        static ManagedCallBack2 _callBack4WindowDidEndLiveResize = new ManagedCallBack2(WindowDidEndLiveResizeDelegate);
        static ManagedCallBack2 _callBack4WindowDidChangeScreen = new ManagedCallBack2(WindowDidChangeScreenDelegate);
        static ManagedCallBack2 _callBack4WindowDidMiniaturize = new ManagedCallBack2(WindowDidMiniaturizeDelegate);
        /// <summary>
        /// Handed to the native close-review alert, which calls it to ask whether the review
        /// windows may close.
        /// </summary>
        static ManagedCallBack4CloseReview _callBack4CloseReview = new ManagedCallBack4CloseReview(CloseReviewWindow);
        /// <summary>
        /// Handed to the native rate/color label control, which calls it with the mode and the
        /// chosen index.
        /// </summary>
        static ManagedCallBack4RateColorLabelControl _callBack4RateColorLabelCtrl = new ManagedCallBack4RateColorLabelControl(SetRateColorLabel);
        #endregion

        /// <summary>
        /// Each field is filled by intitializeFunc from an export of the same name. The wrappers
        /// test the field for null before calling it.
        /// </summary>
        static ProcDelegateFuncType1 DllOrderOutWindow;
        static ProcDelegateFuncType1 DllOrderFrontWindow;
        static ProcDelegateFuncType1 DllMakeKeyWindow;
        static ProcDelegateFuncType2 DllEnableWindowTitleBtn;
        static ProcDelegateFuncType2 DllEnableWindowMiniaturizeBtn;
        static ProcDelegateFuncType2 DllEnableWindowZoomBtn;
        static ProcDelegateFuncType2 DllEnableWindowCloseBtn;
        static ProcDelegateFuncType2 DllHideWindowTitleBtn;
        static ProcDelegateFuncType3 DllSetWindowLevel;
        static ProcDelegateFuncType19 DllGetWindowLevel;
        static ProcDelegateFuncType4 DllSetWindowFrameOrigin;
        static ProcDelegateFuncType4 DllSetWindowFrameTopLeftPoint;
        static ProcDelegateFuncType5 DllSetWindowFrame;
        static ProcDelegateFuncType6 DllGetWindowFrame;
        static ProcDelegateFuncType6 DllSetWindowContentViewFrame;
        static ProcDelegateFuncType6 DllGetWindowContentViewFrame;
        static ProcDelegateFuncType7 DllGetMouseLocation;
        static ProcDelegateFuncType8 DllConvertPointToScreen;
        static ProcDelegateFuncType8 DllConvertPointFromScreen;
        static ProcDelegateFuncType9 DllSetWindowTitle;
        static ProcDelegateFuncType10 DllIsAppExist;
        static ProcDelegateFuncType11 DllTerminateApplication;
        static ProcDelegateFuncType12 DllSetWindowDelegate;
        static ProcDelegateFuncType1 DllToggleWindowFullScreen;
        static ProcDelegateFuncType3 DllSetWindowStyleMask;
        static ProcDelegateFuncType19 DllGetWindowStyleMask;
        static ProcDelegateFuncType16 DllIsWindowMiniaturized;
        static ProcDelegateFuncType1 DllMiniaturizeWindow;
        static ProcDelegateFuncType16 DllIsWindowZoomed;
        static ProcDelegateFuncType1 DllZoomWindow;
        static ProcDelegateFuncType17 DllHasNSWindow;
        static ProcDelegateFuncType13 DllRunModalWarningAlert;
        static ProcDelegateFuncType13 DllRunModalInformationalAlert;
        static ProcDelegateFuncType13 DllRunModalCriticalAlert;
        static ProcDelegateFuncType14 DllRunModalCloseReviewAlert;
        static ProcDelegateFuncType18 DllGetWindowTitleBarHeight;
        static ProcDelegateFuncType15 DllSetCollectionBehavior;
        static ProcDelegateFuncType20 DllRunModalOpenPanel;
        static ProcDelegateFuncType20 DllRunModalSavePanel;
        static ProcDelegateFuncType21 DllShowRateColorLabelControl;
        static ProcDelegateFuncType17 DllIsWindowVisible;
        static ProcDelegateFuncType22 DllGetControlAccentColor;
        static ProcDelegateFuncType23 DllHasModalWindow;
        static ProcDelegateFuncType1 DllPerformCloseWindow;
        static ProcDelegateFuncType24 DllRunSPPGPUInfo;
        static ProcDelegateFuncType25 DllGetCurrentNSEventType;
        static ProcDelegateFuncType25 DllGetNSEventPressedMouseButtons;
        static ProcDelegateFuncType24 DllOpenFile;

        public MacOSUtilsMgr()
        {
        }

        #region Common
        /// <summary>
        /// MonoNativeFunctionWrapper lets the Mono/Xamarin AOT runtime build these delegate types
        /// from native function pointers. Each type matches one native signature, and several
        /// exports share one type: OrderOutWindow, ZoomWindow and PerformCloseWindow, among others,
        /// all use this window-only form returning an int status.
        /// </summary>
        [MonoNativeFunctionWrapper]
        private delegate int ProcDelegateFuncType1(nint hUIWnd);

        [MonoNativeFunctionWrapper]
        private delegate int ProcDelegateFuncType2(nint hUIWnd, bool bEnable);

        [MonoNativeFunctionWrapper]
        private delegate int ProcDelegateFuncType3(nint hUIWnd, long nData);

        [MonoNativeFunctionWrapper]
        private delegate int ProcDelegateFuncType4(nint hUIWnd, double fData1, double fData2);

        /// <summary>
        /// Frame passed by reference as a PFRect, plus a bool that SetWindowFrame fills from its
        /// bDisplay argument.
        /// </summary>
        [MonoNativeFunctionWrapper]
        private delegate int ProcDelegateFuncType5(nint hUIWnd, ref PFRect rect, bool bData);

        /// <summary>
        /// The PFRect is passed by reference. SetWindowContentViewFrame uses it as input, while
        /// GetWindowFrame and GetWindowContentViewFrame read it back after the native call writes
        /// it.
        /// </summary>
        [MonoNativeFunctionWrapper]
        private delegate int ProcDelegateFuncType6(nint hUIWnd, ref PFRect rect);

        [MonoNativeFunctionWrapper]
        private delegate int ProcDelegateFuncType7(ref PFPoint point);

        [MonoNativeFunctionWrapper]
        private delegate int ProcDelegateFuncType8(nint hUIWnd, ref PFPoint point);

        [MonoNativeFunctionWrapper]
        private delegate int ProcDelegateFuncType9(nint hUIWnd, string str);

        /// <summary>
        /// Process id plus two strings, which are marshaled by the default string rules; the native
        /// side answers with a bool.
        /// </summary>
        [MonoNativeFunctionWrapper]
        private delegate bool ProcDelegateFuncType10(int pid, string MyBundleID, string MyURL);

        [MonoNativeFunctionWrapper]
        private delegate void ProcDelegateFuncType11();

        /// <summary>
        /// Window pointer, user data pointer and eight callbacks. The callback order here must
        /// match the native parameter order exactly, because SetWindowDelegate fills the slots by
        /// position.
        /// </summary>
        [MonoNativeFunctionWrapper]
        private delegate int ProcDelegateFuncType12(nint hUIWnd, nint data, ManagedCallBack1 callBack4WindowShouldClose, ManagedCallBack2 callBack4WindowDidMove,
                                ManagedCallBack2 callBack4WindowDidBecomeKey, ManagedCallBack2 callBack4WindowWillClose, 
                                ManagedCallBack2 callBack4WindowDidResignKey, ManagedCallBack2 callBack4WindowDidEndLiveResize,
                                ManagedCallBack2 callBack4WindowDidChangeScreen, ManagedCallBack2 callBack4WindowDidMiniaturize);

        [MonoNativeFunctionWrapper]
        private delegate int ProcDelegateFuncType13(ref DATA_FOR_NSAlert data);

        [MonoNativeFunctionWrapper]
        private delegate int ProcDelegateFuncType14(ref DATA_FOR_NSAlert data, ManagedCallBack4CloseReview callBack);

        [MonoNativeFunctionWrapper]
        private delegate int ProcDelegateFuncType15(nint hUIWnd, int nData);

        /// <summary>
        /// Returns a status code and reports the queried state through the bool reference.
        /// </summary>
        [MonoNativeFunctionWrapper]
        private delegate int ProcDelegateFuncType16(nint hUIWnd, ref bool refBool);

        [MonoNativeFunctionWrapper]
        private delegate bool ProcDelegateFuncType17(nint hUIWnd);

        [MonoNativeFunctionWrapper]
        private delegate int ProcDelegateFuncType18(nint hUIWnd, ref double val);

        /// <summary>
        /// Long result written through the reference. GetWindowLevel and GetWindowStyleMask both
        /// use this shape.
        /// </summary>
        [MonoNativeFunctionWrapper]
        private delegate int ProcDelegateFuncType19(nint hUIWnd, ref long val);

        [MonoNativeFunctionWrapper]
        private delegate int ProcDelegateFuncType20(ref DATA_NSOpenSavePanel data);

        [MonoNativeFunctionWrapper]
        private delegate int ProcDelegateFuncType21(int mode, ref PFPoint point, ManagedCallBack4RateColorLabelControl callBack);

        [MonoNativeFunctionWrapper]
        private delegate int ProcDelegateFuncType22(ref DATA_FONT_AND_COLOR data);
        
        [MonoNativeFunctionWrapper]
        private delegate bool ProcDelegateFuncType23();

        /// <summary>
        /// Single string argument with a bool result. RunSPPGPUInfo and OpenFile both use this
        /// shape.
        /// </summary>
        [MonoNativeFunctionWrapper]
        private delegate bool ProcDelegateFuncType24(string MyURL);

        /// <summary>
        /// No arguments, with an int result. Both NSEvent queries use this shape.
        /// </summary>
        [MonoNativeFunctionWrapper]
        private delegate int ProcDelegateFuncType25();

        /// <summary>
        /// Loads the library on the first call and returns the cached handle on later calls. When
        /// loading fails it returns null. Because the field is then left null, the next call
        /// attempts the load again.
        /// </summary>
        public static UnManagedDll? GetDllHandle()
        {
            if (null == hdlMacOSUtilsDll)
            {
                // The path is built from the main bundle's location, so the dylib must be shipped
                // inside Contents/MonoBundle of the app bundle.
                var strDllPath = NSBundle.MainBundle.BundlePath + "/Contents/MonoBundle/" + sDllFileName;
                LanveNorUtility.InitLog("# path: " + strDllPath);
                hdlMacOSUtilsDll = new UnManagedDll(strDllPath);
                // A zero module handle means the load failed. Clearing the field means no
                // half-loaded handle is returned, and intitializeFunc then skips resolving
                // exports.
                if(hdlMacOSUtilsDll.ipModuleHandle.Equals(System.IntPtr.Zero))
                {
                    LanveNorUtility.InitLog("# libMacOSUtils.dylib loaded");
                    hdlMacOSUtilsDll = null;
                    Console.WriteLine("libMacOSUtils.dylib load error");
                }
            }

            return hdlMacOSUtilsDll;
        }

        /// <summary>
        /// Field-by-field copy with no coordinate change. For example, CGRect(10, 20, 300, 200)
        /// becomes PFRect(10, 20, 300, 200).
        /// </summary>
        static public PFRect CGToPF(CGRect val)
        {
            return new PFRect(val.X, val.Y, val.Width, val.Height);
        }

        static public CGRect PFToCG(PFRect val)
        {
            return new CGRect(val.X, val.Y, val.Width, val.Height);
        }

        /// <summary>
        /// Copies the rect into a newly allocated unmanaged co-task block sized for PFRect and
        /// returns its address. The caller owns that block and must release it with
        /// Marshal.FreeCoTaskMem.
        /// </summary>
        static public IntPtr AllocCoTaskPFRectPtr(CGRect val)
        {
            PFRect stPFRect = CGToPF(val);

            IntPtr pBuffer = System.Runtime.InteropServices.Marshal.AllocCoTaskMem(System.Runtime.InteropServices.Marshal.SizeOf(typeof(PFRect)));
            // The false argument tells the marshaler not to release an older structure at this
            // address, since the block was just allocated and holds none.
            System.Runtime.InteropServices.Marshal.StructureToPtr(stPFRect, pBuffer, false);
            return pBuffer;
        }

        /// <summary>
        /// Same plain copy for points; for example, CGPoint(5, 7) becomes PFPoint(5, 7).
        /// </summary>
        static public PFPoint CGToPF(CGPoint val)
        {
            return new PFPoint(val.X, val.Y);
        }

        static public CGPoint PFToCG(PFPoint val)
        {
            return new CGPoint(val.X, val.Y);
        }

        /// <summary>
        /// Returns a new co-task block holding the point as a PFPoint. Ownership passes to the
        /// caller, who frees it with Marshal.FreeCoTaskMem.
        /// </summary>
        static public IntPtr AllocCoTaskPFPointPtr(CGPoint val)
        {
            PFPoint stPFPoint = CGToPF(val);

            IntPtr pBuffer = System.Runtime.InteropServices.Marshal.AllocCoTaskMem(System.Runtime.InteropServices.Marshal.SizeOf(typeof(PFPoint)));
            System.Runtime.InteropServices.Marshal.StructureToPtr(stPFPoint, pBuffer, false);
            return pBuffer;
        }

        static public PFSize CGToPF(CGSize val)
        {
            return new PFSize(val.Width, val.Height);
        }

        /// <summary>
        /// This overload shares the CGToPF name but goes the other way, from PFSize to CGSize.
        /// Overload resolution picks it by the argument type.
        /// </summary>
        static public CGSize CGToPF(PFSize val)
        {
            return new CGSize(val.Width, val.Height);
        }

        /// <summary>
        /// Converts the size to a PFSize and copies it into a fresh co-task block. The caller must
        /// free the returned pointer with Marshal.FreeCoTaskMem.
        /// </summary>
        static public IntPtr AllocCoTaskPFSizePtr(CGSize val)
        {
            PFSize stPFSize = CGToPF(val);

            IntPtr pBuffer = System.Runtime.InteropServices.Marshal.AllocCoTaskMem(System.Runtime.InteropServices.Marshal.SizeOf(typeof(PFPoint)));
            System.Runtime.InteropServices.Marshal.StructureToPtr(stPFSize, pBuffer, false);
            return pBuffer;
        }

        /// <summary>
        /// Loads the library through GetDllHandle, then binds every export by name into its static
        /// field. It returns -1 on every path, so callers learn whether loading worked only from
        /// how the wrappers behave afterwards. If the library is missing, every field stays null.
        /// </summary>
        public static int intitializeFunc()
        {
            int nRet = -1;

            GetDllHandle();
            if (null != hdlMacOSUtilsDll)
            {
                // Each string must match the exported native symbol name exactly. The generic
                // argument must match that export's real signature, or the call will read its
                // arguments wrongly.
                DllOrderOutWindow = hdlMacOSUtilsDll.GetProcDelegate<ProcDelegateFuncType1>("OrderOutWindow");
                DllOrderFrontWindow = hdlMacOSUtilsDll.GetProcDelegate<ProcDelegateFuncType1>("OrderFrontWindow");
                DllMakeKeyWindow = hdlMacOSUtilsDll.GetProcDelegate<ProcDelegateFuncType1>("MakeKeyWindow");
                DllEnableWindowTitleBtn = hdlMacOSUtilsDll.GetProcDelegate<ProcDelegateFuncType2>("EnableWindowTitleBtn");
                DllEnableWindowMiniaturizeBtn = hdlMacOSUtilsDll.GetProcDelegate<ProcDelegateFuncType2>("EnableWindowMiniaturizeBtn");
                DllEnableWindowZoomBtn = hdlMacOSUtilsDll.GetProcDelegate<ProcDelegateFuncType2>("EnableWindowZoomBtn");
                DllEnableWindowCloseBtn = hdlMacOSUtilsDll.GetProcDelegate<ProcDelegateFuncType2>("EnableWindowCloseBtn");
                DllHideWindowTitleBtn = hdlMacOSUtilsDll.GetProcDelegate<ProcDelegateFuncType2>("HideWindowTitleBtn");
                DllSetWindowLevel = hdlMacOSUtilsDll.GetProcDelegate<ProcDelegateFuncType3>("SetWindowLevel");
                DllGetWindowLevel = hdlMacOSUtilsDll.GetProcDelegate<ProcDelegateFuncType19>("GetWindowLevel");
                DllSetWindowFrameOrigin = hdlMacOSUtilsDll.GetProcDelegate<ProcDelegateFuncType4>("SetWindowFrameOrigin");
                DllSetWindowFrameTopLeftPoint = hdlMacOSUtilsDll.GetProcDelegate<ProcDelegateFuncType4>("SetWindowFrameTopLeftPoint");
                DllSetWindowFrame = hdlMacOSUtilsDll.GetProcDelegate<ProcDelegateFuncType5>("SetWindowFrame");
                DllGetWindowFrame = hdlMacOSUtilsDll.GetProcDelegate<ProcDelegateFuncType6>("GetWindowFrame");
                DllSetWindowContentViewFrame = hdlMacOSUtilsDll.GetProcDelegate<ProcDelegateFuncType6>("SetWindowContentViewFrame");
                DllGetWindowContentViewFrame = hdlMacOSUtilsDll.GetProcDelegate<ProcDelegateFuncType6>("GetWindowContentViewFrame");
                DllGetMouseLocation = hdlMacOSUtilsDll.GetProcDelegate<ProcDelegateFuncType7>("GetMouseLocation");
                DllConvertPointToScreen = hdlMacOSUtilsDll.GetProcDelegate<ProcDelegateFuncType8>("ConvertPointToScreen");
                DllConvertPointFromScreen = hdlMacOSUtilsDll.GetProcDelegate<ProcDelegateFuncType8>("ConvertPointFromScreen");
                DllSetWindowTitle = hdlMacOSUtilsDll.GetProcDelegate<ProcDelegateFuncType9>("SetWindowTitle");
                DllIsAppExist = hdlMacOSUtilsDll.GetProcDelegate<ProcDelegateFuncType10>("IsAppExist");
                DllTerminateApplication = hdlMacOSUtilsDll.GetProcDelegate<ProcDelegateFuncType11>("TerminateApplication");
                DllSetWindowDelegate = hdlMacOSUtilsDll.GetProcDelegate<ProcDelegateFuncType12>("SetWindowDelegate");
                DllToggleWindowFullScreen = hdlMacOSUtilsDll.GetProcDelegate<ProcDelegateFuncType1>("ToggleWindowFullScreen");
                DllSetWindowStyleMask = hdlMacOSUtilsDll.GetProcDelegate<ProcDelegateFuncType3>("SetWindowStyleMask");
                DllGetWindowStyleMask = hdlMacOSUtilsDll.GetProcDelegate<ProcDelegateFuncType19>("GetWindowStyleMask");
                DllIsWindowMiniaturized = hdlMacOSUtilsDll.GetProcDelegate<ProcDelegateFuncType16>("IsWindowMiniaturized");
                DllMiniaturizeWindow = hdlMacOSUtilsDll.GetProcDelegate<ProcDelegateFuncType1>("MiniaturizeWindow");
                DllIsWindowZoomed = hdlMacOSUtilsDll.GetProcDelegate<ProcDelegateFuncType16>("IsWindowZoomed");
                DllZoomWindow = hdlMacOSUtilsDll.GetProcDelegate<ProcDelegateFuncType1>("ZoomWindow");
                DllHasNSWindow = hdlMacOSUtilsDll.GetProcDelegate<ProcDelegateFuncType17>("HasNSWindow");
                DllSetCollectionBehavior = hdlMacOSUtilsDll.GetProcDelegate<ProcDelegateFuncType15>("SetCollectionBehavior");
                DllGetWindowTitleBarHeight = hdlMacOSUtilsDll.GetProcDelegate<ProcDelegateFuncType18>("GetWindowTitleBarHeight");
                DllRunModalWarningAlert = hdlMacOSUtilsDll.GetProcDelegate<ProcDelegateFuncType13>("RunModalWarningAlert");
                DllRunModalInformationalAlert = hdlMacOSUtilsDll.GetProcDelegate<ProcDelegateFuncType13>("RunModalInformationalAlert");
                DllRunModalCriticalAlert = hdlMacOSUtilsDll.GetProcDelegate<ProcDelegateFuncType13>("RunModalCriticalAlert");
                DllRunModalCloseReviewAlert = hdlMacOSUtilsDll.GetProcDelegate<ProcDelegateFuncType14>("RunModalCloseReviewAlert");
                DllRunModalOpenPanel = hdlMacOSUtilsDll.GetProcDelegate<ProcDelegateFuncType20>("RunModalOpenPanel");
                DllRunModalSavePanel = hdlMacOSUtilsDll.GetProcDelegate<ProcDelegateFuncType20>("RunModalSavePanel");
                DllShowRateColorLabelControl = hdlMacOSUtilsDll.GetProcDelegate<ProcDelegateFuncType21>("ShowRateColorLabelControl");
                DllIsWindowVisible = hdlMacOSUtilsDll.GetProcDelegate<ProcDelegateFuncType17>("IsWindowVisible");
                DllGetControlAccentColor = hdlMacOSUtilsDll.GetProcDelegate<ProcDelegateFuncType22>("GetControlAccentColor");
                DllHasModalWindow = hdlMacOSUtilsDll.GetProcDelegate<ProcDelegateFuncType23>("HasModalWindow");
                DllPerformCloseWindow = hdlMacOSUtilsDll.GetProcDelegate<ProcDelegateFuncType1>("PerformCloseWindow");
                DllRunSPPGPUInfo = hdlMacOSUtilsDll.GetProcDelegate<ProcDelegateFuncType24>("RunSPPGPUInfo");

                // The GPU info helper runs as soon as its export resolves, during initialization,
                // and not on demand. It gets the bundle resource path with "/BRIREREL_GPUInfo" added.
                // When the export is missing, this step is skipped silently.
                if (null != DllRunSPPGPUInfo)
                {
                    string resourcePath = NSBundle.MainBundle.ResourcePath + "/BRIREREL_GPUInfo";
                    DllRunSPPGPUInfo(resourcePath);
                }

                // These three are bound only after the GPU info call above has returned, so that
                // call finishes before they become usable.
                DllGetCurrentNSEventType = hdlMacOSUtilsDll.GetProcDelegate<ProcDelegateFuncType25>("GetCurrentNSEventType");
                DllGetNSEventPressedMouseButtons = hdlMacOSUtilsDll.GetProcDelegate<ProcDelegateFuncType25>("GetNSEventPressedMouseButtons");
                DllOpenFile = hdlMacOSUtilsDll.GetProcDelegate<ProcDelegateFuncType24>("OpenFile");
            }

            return nRet;
        }

        /// <summary>
        /// This wrapper, and each one up to SetWindowFrameTopLeftPoint, returns -1 when its export
        /// was not resolved and otherwise returns the native status. Handle.Handle yields the raw
        /// Objective-C object pointer of the UIWindow, so a null uiWindow fails here with a
        /// NullReferenceException.
        /// </summary>
        public static int OrderOutWindow(UIWindow uiWindow)
        {
            int nRet = -1;

            if (null != DllOrderOutWindow)
            {
                nRet = DllOrderOutWindow(uiWindow.Handle.Handle);
            }

            return nRet;
        }

        public static int OrderFrontWindow(UIWindow uiWindow)
        {
            int nRet = -1;

            if (null != DllOrderFrontWindow)
            {
                nRet = DllOrderFrontWindow(uiWindow.Handle.Handle);
            }

            return nRet;
        }

        public static int MakeKeyWindow(UIWindow uiWindow)
        {
            int nRet = -1;

            if (null != DllMakeKeyWindow)
            {
                nRet = DllMakeKeyWindow(uiWindow.Handle.Handle);
            }

            return nRet;
        }

        /// <summary>
        /// bEnable is passed through unchanged to the native export.
        /// </summary>
        public static int EnableWindowTitleBtn(UIWindow uiWindow, bool bEnable)
        {
            int nRet = -1;

            if (null != DllEnableWindowTitleBtn)
            {
                nRet = DllEnableWindowTitleBtn(uiWindow.Handle.Handle, bEnable);
            }

            return nRet;
        }

        public static int EnableWindowMiniaturizeBtn(UIWindow uiWindow, bool bEnable)
        {
            int nRet = -1;

            if (null != DllEnableWindowMiniaturizeBtn)
            {
                nRet = DllEnableWindowMiniaturizeBtn(uiWindow.Handle.Handle, bEnable);
            }

            return nRet;
        }

        public static int EnableWindowZoomBtn(UIWindow uiWindow, bool bEnable)
        {
            int nRet = -1;

            if (null != DllEnableWindowZoomBtn)
            {
                nRet = DllEnableWindowZoomBtn(uiWindow.Handle.Handle, bEnable);
            }

            return nRet;
        }

        public static int EnableWindowCloseBtn(UIWindow uiWindow, bool bEnable)
        {
            int nRet = -1;

            if (null != DllEnableWindowCloseBtn)
            {
                nRet = DllEnableWindowCloseBtn(uiWindow.Handle.Handle, bEnable);
            }

            return nRet;
        }

        /// <summary>
        /// bHide goes into the same bool slot that the enable exports use, so the native side alone
        /// decides what true means here.
        /// </summary>
        public static int HideWindowTitleBtn (UIWindow uiWindow, bool bHide)
        {
            int nRet = -1;

            if (null != DllHideWindowTitleBtn)
            {
                nRet = DllHideWindowTitleBtn(uiWindow.Handle.Handle, bHide);
            }

            return nRet;

        }

        /// <summary>
        /// The level is passed as a 64-bit long to match the delegate's long parameter.
        /// </summary>
        public static int SetWindowLevel(UIWindow uiWindow, long nsWindowLevel)
        {
            int nRet = -1;

            if (null != DllSetWindowLevel)
            {
                nRet = DllSetWindowLevel(uiWindow.Handle.Handle, nsWindowLevel);
            }

            return nRet;
        }

        /// <summary>
        /// Starts at -1 and lets the native call overwrite it through the reference. The native
        /// status code is ignored, and if the export is missing, -1 comes back unchanged.
        /// </summary>
        public static long GetWindowLevel(UIWindow uiWindow)
        {
            long nWindowLevel = -1;

            if (null != DllGetWindowLevel)
            {
                DllGetWindowLevel(uiWindow.Handle.Handle, ref nWindowLevel);
            }

            return nWindowLevel;
        }

        /// <summary>
        /// Passes x and y straight through; this wrapper does no coordinate conversion.
        /// </summary>
        public static int SetWindowFrameOrigin(UIWindow uiWindow, double x, double y)
        {
            int nRet = -1;

            if (null != DllSetWindowFrameOrigin)
            {
                nRet = DllSetWindowFrameOrigin(uiWindow.Handle.Handle, x, y);
            }

            return nRet;
        }

        /// <summary>
        /// Like SetWindowFrameOrigin but calls the top-left export. The coordinates are still
        /// passed unchanged.
        /// </summary>
        public static int SetWindowFrameTopLeftPoint(UIWindow uiWindow, double x, double y)
        {
            int nRet = -1;

            if (null != DllSetWindowFrameTopLeftPoint)
            {
                nRet = DllSetWindowFrameTopLeftPoint(uiWindow.Handle.Handle, x, y);
            }

            return nRet;
        }

        /// <summary>
        /// From here on, a missing export throws InvalidProgramException instead of returning -1.
        /// The CGRect is copied into a PFRect local so it can be passed by reference.
        /// </summary>
        public static int SetWindowFrame(UIWindow uiWindow, CGRect frame, bool bDisplay)
        {
            if (null != DllSetWindowFrame)
            {
                PFRect pfFrame = CGToPF(frame);
                return (DllSetWindowFrame(uiWindow.Handle.Handle, ref pfFrame, bDisplay));
            }
            else
            {
                throw new InvalidProgramException("[[MacOSUtilsMgr:SetWindowFrame] libMacOSUtils.dylib load error");
            }
        }

        /// <summary>
        /// Hands a default PFRect to the native call to fill, then converts the result to CGRect.
        /// The native status code is discarded.
        /// </summary>
        public static CGRect GetWindowFrame(UIWindow uiWindow)
        {
            if (null != DllGetWindowFrame)
            {
                PFRect pfFrame = new PFRect();
                DllGetWindowFrame(uiWindow.Handle.Handle, ref pfFrame);
                return PFToCG(pfFrame);
            }
            else
            {
                throw new InvalidProgramException("[[MacOSUtilsMgr:GetWindowFrame] libMacOSUtils.dylib load error");
            }
        }

        public static int SetWindowContentViewFrame(UIWindow uiWindow, CGRect frame)
        {
            if (null != DllSetWindowContentViewFrame)
            {
                PFRect pfFrame = CGToPF(frame);
                return (DllSetWindowContentViewFrame(uiWindow.Handle.Handle, ref pfFrame));
            }
            else
            {
                throw new InvalidProgramException("[[MacOSUtilsMgr:SetWindowContentViewFrame] libMacOSUtils.dylib load error");
            }
        }

        /// <summary>
        /// Same fill-and-convert pattern as GetWindowFrame, but reading the window's content view
        /// frame.
        /// </summary>
        public static CGRect GetWindowContentViewFrame(UIWindow uiWindow)
        {
            if (null != DllGetWindowContentViewFrame)
            {
                PFRect pfFrame = new PFRect();
                DllGetWindowContentViewFrame(uiWindow.Handle.Handle, ref pfFrame);
                return PFToCG(pfFrame);
            }
            else
            {
                throw new InvalidProgramException("[[MacOSUtilsMgr:GetWindowContentViewFrame] libMacOSUtils.dylib load error");
            }
        }

        /// <summary>
        /// Needs no window: the native call writes the current pointer position into a zeroed
        /// PFPoint, which is then returned as a CGPoint.
        /// </summary>
        public static CGPoint GetMouseLocation()
        {
            if (null != DllGetMouseLocation)
            {
                var point = new PFPoint();
                DllGetMouseLocation(ref point);
                return PFToCG(point);
            }
            else
            {
                throw new InvalidProgramException("[[MacOSUtilsMgr:GetMouseLocation] libMacOSUtils.dylib load error");
            }
        }

        /// <summary>
        /// Converts in place: the input point is copied into a PFPoint, the native side overwrites
        /// it with the result, and that result is converted back. Only the returned value changes,
        /// not the caller's point.
        /// </summary>
        public static CGPoint ConvertPointToScreen(UIWindow uiWindow, CGPoint point)
        {
            if (null != DllConvertPointToScreen)
            {
                PFPoint screenPoint = CGToPF(point);
                DllConvertPointToScreen(uiWindow.Handle.Handle, ref screenPoint);
                return PFToCG(screenPoint);
            }
            else
            {
                throw new InvalidProgramException("[[MacOSUtilsMgr:ConvertPointToScreen] libMacOSUtils.dylib load error");
            }
        }

        /// <summary>
        /// Mirror of ConvertPointToScreen, using the same in-place PFPoint round trip through the
        /// from-screen export.
        /// </summary>
        public static CGPoint ConvertPointFromScreen(UIWindow uiWindow, CGPoint point)
        {
            if (null != DllConvertPointFromScreen)
            {
                PFPoint windowPoint = CGToPF(point);
                DllConvertPointFromScreen(uiWindow.Handle.Handle, ref windowPoint);
                return PFToCG(windowPoint);
            }
            else
            {
                throw new InvalidProgramException("[[MacOSUtilsMgr:ConvertPointFromScreen] libMacOSUtils.dylib load error");
            }
        }

        /// <summary>
        /// The title string is marshaled by the delegate's default string rules, and the native
        /// status code is returned.
        /// </summary>
        public static int SetWindowTitle(UIWindow uiWindow, string title)
        {
            if (null != DllSetWindowTitle)
            {
                return DllSetWindowTitle(uiWindow.Handle.Handle, title);
            }
            else
            {
                throw new InvalidProgramException("[[MacOSUtilsMgr:SetWindowTitle] libMacOSUtils.dylib load error");
            }
        }

        /// <summary>
        /// The title bar height comes back through the height reference, and the return value is
        /// the native status code.
        /// </summary>
        public static int GetWindowTitleBarHeight(UIWindow uiWindow, ref double height)
        {
            if (null != DllGetWindowTitleBarHeight)
            {
                return DllGetWindowTitleBarHeight(uiWindow.Handle.Handle, ref height);
            }
            else
            {
                throw new InvalidProgramException("[[MacOSUtilsMgr:SetWindowTitle] libMacOSUtils.dylib load error");
            }
        }

        /// <summary>
        /// Passes the process id, bundle id and URL to the native check and returns its bool
        /// directly.
        /// </summary>
        public static bool IsAppExist(int myPID, string myBundleID, string myURL)
        {
            if (null != DllIsAppExist)
            {
                return (DllIsAppExist(myPID, myBundleID, myURL));
            }
            else
            {
                throw new InvalidProgramException("[[MacOSUtilsMgr:IsAppExist] libMacOSUtils.dylib load error");
            }
        }

        /// <summary>
        /// Calls the native terminate export with no arguments and no result. It throws only when
        /// that export was not resolved.
        /// </summary>
        public static void TerminateApplication()
        {
            if(null != DllTerminateApplication)
            {
                DllTerminateApplication();
            }
            else
            {
                throw new InvalidProgramException("[[MacOSUtilsMgr:TerminateApplication] libMacOSUtils.dylib load error");
            }
        }
        #endregion

        /// <summary>
        /// Registers the native window delegate. selfData cast to nint becomes the data pointer
        /// that the native side passes back to every callback. The GCHandle must stay allocated,
        /// and its target must implement IWindowDelegate, for as long as the window can raise
        /// events. Returns -1 when the export is missing.
        /// </summary>
        public static int SetWindowDelegate(UIWindow uiWindow, GCHandle selfData)
        {
            int nRet = -1;
            if (null != DllSetWindowDelegate && null != _callBack4WindowShouldClose)
            {
                nRet = DllSetWindowDelegate(uiWindow.Handle.Handle, (nint)selfData, _callBack4WindowShouldClose, _callBack4WindowDidMove,
                                    _callBack4WindowDidBecomeKey, _callBack4WindowWillClose, _callBack4WindowDidResignKey,
                                    _callBack4WindowDidEndLiveResize, _callBack4WindowDidChangeScreen, _callBack4WindowDidMiniaturize);
            }

            return nRet;
        }

        /// <summary>
        /// MonoPInvokeCallback marks this static method as callable from native code under AOT. It
        /// returns false whenever the pointer is zero, the handle is not allocated, or the target
        /// is not an IWindowDelegate.
        /// </summary>
        [MonoPInvokeCallback(typeof(ManagedCallBack1))]
        static private bool WindowShouldCloseDelegate(System.IntPtr data)
        {
            if(!data.Equals(System.IntPtr.Zero))
            {
                // Recovers the handle created by the caller of SetWindowDelegate from the raw
                // pointer that native code passed back.
                GCHandle dataHandle = GCHandle.FromIntPtr(data);
                if (dataHandle.IsAllocated)
                {
                    var windowDelegate = dataHandle.Target as IWindowDelegate;
                    if(null != windowDelegate)
                    {
                        // The delegate is asked with its own window, and its answer is returned
                        // unchanged to native code.
                        return (windowDelegate.WindowShouldClose(windowDelegate.GetUIWindow()));
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Same handle recovery as WindowShouldCloseDelegate. The event is forwarded with no
        /// arguments and is silently dropped if any step fails.
        /// </summary>
        [MonoPInvokeCallback(typeof(ManagedCallBack2))]
        static private void WindowDidMoveDelegate(nint data)
        {
            if (!data.Equals(System.IntPtr.Zero))
            {
                GCHandle dataHandle = GCHandle.FromIntPtr(data);
                if (dataHandle.IsAllocated)
                {
                    var windowDelegate = dataHandle.Target as IWindowDelegate;
                    if (null != windowDelegate)
                    {
                        windowDelegate.WindowDidMove();
                    }
                }
            }
        }

        /// <summary>
        /// Forwards the become-key event to the recovered IWindowDelegate, using the same checks as
        /// the other window callbacks.
        /// </summary>
        [MonoPInvokeCallback(typeof(ManagedCallBack2))]
        static private void WindowDidBecomeKeyDelegate(nint data)
        {
            if (!data.Equals(System.IntPtr.Zero))
            {
                GCHandle dataHandle = GCHandle.FromIntPtr(data);
                if (dataHandle.IsAllocated)
                {
                    var windowDelegate = dataHandle.Target as IWindowDelegate;
                    if (null != windowDelegate)
                    {
                        windowDelegate.WindowDidBecomeKey();
                    }
                }
            }
        }

        /// <summary>
        /// Unlike the other void callbacks, this one passes the delegate's own window to
        /// WindowWillClose.
        /// </summary>
        [MonoPInvokeCallback(typeof(ManagedCallBack2))]
        static private void WindowWillCloseDelegate(nint data)
        {
            if (!data.Equals(System.IntPtr.Zero))
            {
                GCHandle dataHandle = GCHandle.FromIntPtr(data);
                if (dataHandle.IsAllocated)
                {
                    var windowDelegate = dataHandle.Target as IWindowDelegate;
                    if (null != windowDelegate)
                    {
                        windowDelegate.WindowWillClose(windowDelegate.GetUIWindow());
                    }
                }
            }
        }

        /// <summary>
        /// Forwards the resign-key event; a zero pointer, a freed handle or a non-IWindowDelegate
        /// target drops it.
        /// </summary>
        [MonoPInvokeCallback(typeof(ManagedCallBack2))]
        static private void WindowDidResignKeyDelegate(nint data)
        {
            if (!data.Equals(System.IntPtr.Zero))
            {
                GCHandle dataHandle = GCHandle.FromIntPtr(data);
                if (dataHandle.IsAllocated)
                {
                    var windowDelegate = dataHandle.Target as IWindowDelegate;
                    if (null != windowDelegate)
                    {
                        windowDelegate.WindowDidResignKey();
                    }
                }
            }
        }

        /// <summary>
        /// Forwards the end of a live resize, using the same recovery and checks.
        /// </summary>
        [MonoPInvokeCallback(typeof(ManagedCallBack2))]
        static private void WindowDidEndLiveResizeDelegate(nint data)
        {
            if (!data.Equals(System.IntPtr.Zero))
            {
                GCHandle dataHandle = GCHandle.FromIntPtr(data);
                if (dataHandle.IsAllocated)
                {
                    var windowDelegate = dataHandle.Target as IWindowDelegate;
                    if (null != windowDelegate)
                    {
                        windowDelegate.WindowDidEndLiveResize();
                    }
                }
            }
        }

        /// <summary>
        /// Forwards a screen change for the window, using the same recovery and checks.
        /// </summary>
        [MonoPInvokeCallback(typeof(ManagedCallBack2))]
        static private void WindowDidChangeScreenDelegate(nint data)
        {
            if (!data.Equals(System.IntPtr.Zero))
            {
                GCHandle dataHandle = GCHandle.FromIntPtr(data);
                if (dataHandle.IsAllocated)
                {
                    var windowDelegate = dataHandle.Target as IWindowDelegate;
                    if (null != windowDelegate)
                    {
                        windowDelegate.WindowDidChangeScreen();
                    }
                }
            }
        }

        /// <summary>
        /// Forwards the miniaturize event, using the same recovery and checks.
        /// </summary>
        [MonoPInvokeCallback(typeof(ManagedCallBack2))]
        static private void WindowDidMiniaturizeDelegate(nint data)
        {
            if (!data.Equals(System.IntPtr.Zero))
            {
                GCHandle dataHandle = GCHandle.FromIntPtr(data);
                if (dataHandle.IsAllocated)
                {
                    var windowDelegate = dataHandle.Target as IWindowDelegate;
                    if (null != windowDelegate)
                    {
                        windowDelegate.WindowDidMiniaturize();
                    }
                }
            }
        }

        /// <summary>
        /// Returns the native status. Like the wrappers below it, it throws when the export was not
        /// bound.
        /// </summary>
        public static int ToggleWindowFullScreen(UIWindow uiWindow)
        {
            if (null != DllToggleWindowFullScreen)
            {
                return DllToggleWindowFullScreen(uiWindow.Handle.Handle);
            }
            else
            {
                throw new InvalidProgramException("[[MacOSUtilsMgr:ToggleWindowFullScreen] libMacOSUtils.dylib load error");
            }
        }

        /// <summary>
        /// The mask is passed as a 64-bit long, the same width GetWindowStyleMask reads back.
        /// </summary>
        public static int SetWindowStyleMask(UIWindow uiWindow, long nsWindowStyleMask)
        {
            if (null != DllSetWindowStyleMask)
            {
                return DllSetWindowStyleMask(uiWindow.Handle.Handle, nsWindowStyleMask);
            }
            else
            {
                throw new InvalidProgramException("[[MacOSUtilsMgr:SetWindowStyleMask] libMacOSUtils.dylib load error");
            }
        }

        /// <summary>
        /// Native code writes the mask through the reference, and its status code is ignored.
        /// Unlike GetWindowLevel, a missing export throws here rather than returning -1.
        /// </summary>
        public static long GetWindowStyleMask (UIWindow uiWindow)
        {
            long nWindowStyleMask = -1;

            if (null != DllGetWindowStyleMask)
            {
                DllGetWindowStyleMask(uiWindow.Handle.Handle, ref nWindowStyleMask);
            }
            else
            {
                throw new InvalidProgramException("[[MacOSUtilsMgr:SetWindowStyleMask] libMacOSUtils.dylib load error");
            }
            return nWindowStyleMask ;
        }

        /// <summary>
        /// The state comes back through IsMiniaturized, and the return value is the native status
        /// code.
        /// </summary>
        public static int IsWindowMiniaturized(UIWindow uiWindow, ref bool IsMiniaturized)
        {
            if (null != DllIsWindowMiniaturized)
            {
                return DllIsWindowMiniaturized(uiWindow.Handle.Handle, ref IsMiniaturized);
            }
            else
            {
                throw new InvalidProgramException("[[MacOSUtilsMgr:IsWindowMiniaturized] libMacOSUtils.dylib load error");
            }
        }

        public static int MiniaturizeWindow(UIWindow uiWindow)
        {
            if (null != DllMiniaturizeWindow)
            {
                return DllMiniaturizeWindow(uiWindow.Handle.Handle);
            }
            else
            {
                throw new InvalidProgramException("[[MacOSUtilsMgr:MiniaturizeWindow] libMacOSUtils.dylib load error");
            }
        }

        /// <summary>
        /// Same pattern as IsWindowMiniaturized: the state comes back through IsZoomed and the
        /// status is returned.
        /// </summary>
        public static int IsWindowZoomed(UIWindow uiWindow, ref bool IsZoomed)
        {
            if (null != DllIsWindowZoomed)
            {
                return DllIsWindowZoomed(uiWindow.Handle.Handle, ref IsZoomed);
            }
            else
            {
                throw new InvalidProgramException("[[MacOSUtilsMgr:IsWindowZoomed] libMacOSUtils.dylib load error");
            }
        }

        public static int ZoomWindow(UIWindow uiWindow)
        {
            if (null != DllZoomWindow)
            {
                return DllZoomWindow(uiWindow.Handle.Handle);
            }
            else
            {
                throw new InvalidProgramException("[[MacOSUtilsMgr:ZoomWindow] libMacOSUtils.dylib load error");
            }
        }

        /// <summary>
        /// Returns the native bool directly, with no status code involved.
        /// </summary>
        public static bool HasNSWindow(UIWindow uiWindow)
        {
            if (null != DllHasNSWindow)
            {
                return DllHasNSWindow(uiWindow.Handle.Handle);
            }
            else
            {
                throw new InvalidProgramException("[[MacOSUtilsMgr:HasNSWindow] libMacOSUtils.dylib load error");
            }
        }

        /// <summary>
        /// The behavior value is passed as a 32-bit int, unlike the long used for level and style
        /// mask.
        /// </summary>
        public static int SetCollectionBehavior(UIWindow uiWindow, int CollectionBehavior)
        {
            if (null != DllSetCollectionBehavior)
            {
                return DllSetCollectionBehavior(uiWindow.Handle.Handle, CollectionBehavior);
            }
            else
            {
                throw new InvalidProgramException("[[MacOSUtilsMgr:SetCollectionBehavior] libMacOSUtils.dylib load error");
            }
        }

        /// <summary>
        /// The alert data struct is passed by reference, so the native side can read its fields and
        /// write values back into the caller's struct.
        /// </summary>
        public static int RunModalWarningAlert(ref DATA_FOR_NSAlert data)
        {
            if (null != DllRunModalWarningAlert)
            {
                return DllRunModalWarningAlert(ref data);
            }
            else
            {
                throw new InvalidProgramException("[[MacOSUtilsMgr:RunModalWarningAlert] libMacOSUtils.dylib load error");
            }
        }

        public static int RunModalInformationalAlert(ref DATA_FOR_NSAlert data)
        {
            if (null != DllRunModalInformationalAlert)
            {
                return DllRunModalInformationalAlert(ref data);
            }
            else
            {
                throw new InvalidProgramException("[[MacOSUtilsMgr:RunModalInformationalAlert] libMacOSUtils.dylib load error");
            }
        }

        public static int RunModalCriticalAlert(ref DATA_FOR_NSAlert data)
        {
            if (null != DllRunModalCriticalAlert)
            {
                return DllRunModalCriticalAlert(ref data);
            }
            else
            {
                throw new InvalidProgramException("[[MacOSUtilsMgr:RunModalCriticalAlert] libMacOSUtils.dylib load error");
            }
        }

        /// <summary>
        /// Called from native code during the close-review alert. It returns the AppDelegate's
        /// CloseReviewWindows result, or true when the application delegate is not an AppDelegate.
        /// </summary>
        [MonoPInvokeCallback(typeof(ManagedCallBack4CloseReview))]
        static private bool CloseReviewWindow()
        {
            var appDelegate = UIApplication.SharedApplication.Delegate as AppDelegate;
            if (null != appDelegate)
            {
                return appDelegate.CloseReviewWindows();
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// Passes the static close-review callback along with the alert data. The native return
        /// value is discarded.
        /// </summary>
        public static void RunModalCloseReviewAlert(ref DATA_FOR_NSAlert data)
        {
            if (null != DllRunModalCloseReviewAlert)
            {
                DllRunModalCloseReviewAlert(ref data, _callBack4CloseReview);
            }
            else
            {
                throw new InvalidProgramException("[[MacOSUtilsMgr:RunModalCloseReviewAlert] libMacOSUtils.dylib load error");
            }
        }

        /// <summary>
        /// The panel data struct is passed by reference, so results written by native code are
        /// visible to the caller.
        /// </summary>
        public static int RunModalOpenPanel (ref DATA_NSOpenSavePanel data)
        {
            if (null != DllRunModalOpenPanel)
            {
                return DllRunModalOpenPanel (ref data);
            }
            else
            {
                throw new InvalidProgramException("[[MacOSUtilsMgr:RunModalOpenPanel] libMacOSUtils.dylib load error");
            }
        }

        /// <summary>
        /// Same by-reference pattern as RunModalOpenPanel, using the save panel export.
        /// </summary>
        public static int RunModalSavePanel (ref DATA_NSOpenSavePanel data)
        {
            if (null != DllRunModalSavePanel)
            {
                return DllRunModalSavePanel ( ref data);
            }
            else
            {
                throw new InvalidProgramException("[[MacOSUtilsMgr:RunModalSavePanel] libMacOSUtils.dylib load error");
            }
        }

        /// <summary>
        /// Called from native code when a value is picked in the rate/color control. Mode 0 calls
        /// rateLFunc, mode 1 calls colorFunc, and any other mode is ignored. For example, mode 1
        /// with index 3 calls colorFunc(null, 3).
        /// </summary>
        [MonoPInvokeCallback(typeof(ManagedCallBack4RateColorLabelControl))]
        static private void SetRateColorLabel (int mode, int index)
        {
            var appDelegate = UIApplication.SharedApplication.Delegate as AppDelegate;
            if (null != appDelegate)
            {
                switch (mode)
                {
                    case 0: appDelegate.rateLFunc(null, index); break;
                    case 1: appDelegate.colorFunc(null, index); break;
                    default: break;
                }
            }
        }

        /// <summary>
        /// point is a by-value copy, so passing it by reference to native code never changes the
        /// caller's variable. The static callback is what receives the user's choice.
        /// </summary>
        public static int ShowRateColorLabelControl(int mode, PFPoint point)
        {
            if (null != DllShowRateColorLabelControl)
            {
                return DllShowRateColorLabelControl(mode, ref point, _callBack4RateColorLabelCtrl);
            }
            else
            {
                throw new InvalidProgramException("[[MacOSUtilsMgr:ShowRateColorLabelControl] libMacOSUtils.dylib load error");
            }
        }

        /// <summary>
        /// Returns the native bool directly and throws only when the export was not bound.
        /// </summary>
        public static bool IsWindowVisible (UIWindow uiWindow)
        {
            if (null != DllIsWindowVisible)
            {
                return DllIsWindowVisible(uiWindow.Handle.Handle);
            }
            else
            {
                throw new InvalidProgramException("[[MacOSUtilsMgr:IsWindowVisible] libMacOSUtils.dylib load error");
            }
        }

        /// <summary>
        /// outData is filled by the native call, and the return value is its status code.
        /// </summary>
        public static int GetControlAccentColor(ref DATA_FONT_AND_COLOR outData)
        {
            if (null != DllGetControlAccentColor)
            {
                return DllGetControlAccentColor(ref outData);
            }
            else
            {
                throw new InvalidProgramException("[[MacOSUtilsMgr:GetControlAccentColor]libMacOSUtils.dylib load error");
            }
        }

        /// <summary>
        /// Takes no window and returns the native bool as it is.
        /// </summary>
        public static bool HasModalWindow()
        {
            if (null != DllHasModalWindow)
            {
                return DllHasModalWindow();
            }
            else
            {
                throw new InvalidProgramException("[[MacOSUtilsMgr:HasModalWindow] libMacOSUtils.dylib load error");
            }
        }

        /// <summary>
        /// Hands the window pointer to the native close export and returns its status.
        /// </summary>
        public static int PerformCloseWindow(UIWindow uiWindow)
        {
            if (null != DllPerformCloseWindow)
            {
                return DllPerformCloseWindow(uiWindow.Handle.Handle);
            }
            else
            {
                throw new InvalidProgramException("[[MacOSUtilsMgr:PerformCloseWindow]libMacOSUtils.dylib load error");
            }
        }

        /// <summary>
        /// Returns the raw int from the native side with no mapping to a managed enum.
        /// </summary>
        public static int GetCurrentNSEventType()
        {
            if(null != DllGetCurrentNSEventType)
            {
                return DllGetCurrentNSEventType();
            }
            else
            {
                throw new InvalidProgramException("[[MacOSUtilsMgr:GetCurrentNSEventType]libMacOSUtils.dylib load error");
            }
        }

        /// <summary>
        /// Returns the raw int reported by native code, unchanged.
        /// </summary>
        public static int GetNSEventPressedMouseButtons()
        {
            if (null != DllGetNSEventPressedMouseButtons)
            {
                return DllGetNSEventPressedMouseButtons();
            }
            else
            {
                throw new InvalidProgramException("[[MacOSUtilsMgr:GetNSEventPressedMouseButtons]libMacOSUtils.dylib load error");
            }
        }

        /// <summary>
        /// Uses the same string-to-bool shape as the GPU info helper. The file path is passed as a
        /// string, and the native bool is returned.
        /// </summary>
        public static bool OpenFile(string filePath)
        {
            if (null != DllOpenFile)
            {
                return DllOpenFile(filePath);
            }
            else
            {
                throw new InvalidProgramException("[[MacOSUtilsMgr:OpenFile]libMacOSUtils.dylib load error");
            }
        }
    }
}
