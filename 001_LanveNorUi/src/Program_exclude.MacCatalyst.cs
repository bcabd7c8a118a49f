/*
 * Entry point for the Mac Catalyst app. It initializes the native helper, starts logging,
 * registers an app-domain unhandled-exception handler, and then hands control to
 * UIApplication.Main with AppDelegate. Each handled exception is logged with its target method,
 * HResult, full text and the current stack, then shown in an error dialog. A LanveNorException
 * supplies its own message id, file name and window. Any other exception gets its id from
 * LanveNorException.getErrMsgId and is shown without a window.
 */
using System;
using ObjCRuntime;
using Foundation;
using UIKit;

using IOPath = System.IO.Path;
using CG = CoreGraphics;

using LanveNor.Common;
using LanveNor.Ui.Control;
using LanveNor.ImageProcessing;
using LanveNor.MainControl;

namespace LanveNor.Ui
{
    public class Program
    {
        static void Main(string[] args)
        {
            MacOSUtilsMgr.intitializeFunc();

            LanveNorUtility.StartLogServerDefalutSetting();
            LanveNorUtility.InitLog("Main() start", false);

            // Registered before UIApplication.Main, so exceptions left unhandled on any thread
            // during the app's run reach HandleException.
            System.Threading.Thread.GetDomain().UnhandledException += Program_UnhandledException;

            UIApplication.Main(args, null, typeof(AppDelegate));
        }

        static void Application_ThreadException(object sender, System.Threading.ThreadExceptionEventArgs e)
        {
            try
            {
                HandleException(e.Exception);
            }
            catch (Exception ex)
            {
                // If handling throws, that new exception goes through the same path once more; a
                // second failure propagates.
                HandleException(ex);
            }
        }

        static void Program_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            HandleException(e.ExceptionObject as Exception);
        }

        static void HandleException(Exception e)
        {
            LanveNorUtility.InitLog("Exception TargetSite.Name = " + e.TargetSite.Name, false);
            LanveNorUtility.InitLog("Exception HResult = " + e.HResult.ToString(), false);
            LanveNorUtility.InitLog(e.ToString(), false);
            LogStackTrace();
            if (e is LanveNorException)
            {
                LanveNorException se = (LanveNorException)e;
                // The cast with as turns a non-UIWindow value into null, and the dialog is then
                // shown without a window.
                UIWindow oUiwindow = se.oWindow as UIWindow;
                Ui.Common.ErrDialog.showErrDialog(se.eErrMsgId, se.strFileName, oUiwindow, e);
            }
            else
            {
                Ui.Common.ErrDialog.showErrDialog(LanveNorException.getErrMsgId(e), null, null, e);
            }
        }

        private static void LogStackTrace()
        {
            // Captured here, this is the handler's own call chain rather than the exception's
            // trace, which e.ToString() already logged.
            System.Diagnostics.StackTrace stackTrace = new System.Diagnostics.StackTrace(true);
            System.Diagnostics.StackFrame[] frames = stackTrace.GetFrames();
            string strLogMsg = "StackTrace:\r\n";
            int nCount = 1;
            foreach (System.Diagnostics.StackFrame sf in frames)
            {
                string strFileName = sf.GetFileName();
                string strLineNumber = sf.GetFileLineNumber().ToString();
                string strMethod = sf.GetMethod().Name;
                string strClass = sf.GetMethod().ReflectedType.Name;
                // Frame numbers start at 1 and are right-aligned to three characters, for example
                // "  7: ".
                strLogMsg += "\t" + nCount.ToString().PadLeft(3) + ": ";
                nCount++;
                if (strFileName != null)
                {
                    strLogMsg += strFileName;
                }
                // A line number of 0 means no line information was available, so the parenthesized
                // part is left out.
                if (strLineNumber != "0")
                {
                    strLogMsg = strLogMsg + "(" + strLineNumber + ") :";
                }
                strLogMsg = strLogMsg + strClass + "::" + strMethod + "\r\n";
            }
            LanveNorUtility.InitLog(strLogMsg, false);

        }
    }
}
