/*
 * Starts the application: it opens the log, points fontconfig at the bundled fonts, hooks the
 * domain's unhandled-exception event and hands control to the AppKit event loop. An exception that
 * reaches the hook goes through HandleException, which logs the current call stack and then shows
 * an error dialog. That dialog gets the message id, file name and window carried by a
 * LanveNorException, or only a derived message id for any other exception.
 */
using System;
using System.IO;
using AppKit;
using LanveNor.Common;
using LanveNor.Ui.Common;
using LanveNor.Ui.Forms.ImgProcess;
namespace LanveNor.Ui
{

    class MainClass
    {

        static void Main (string[] args)
        {
			//start log
			LanveNorUtility.InitLog("Main() start", false);

            // BaseDirectory normally ends in a separator, so GetDirectoryName only trims it:
            // "/App/Bin/" gives "/App/Bin", and fonts are then looked up under
            // "/App/Bin/../Resources/fonts".
            string basePath = Path.GetDirectoryName(AppDomain.CurrentDomain.BaseDirectory).ToString();

            Environment.SetEnvironmentVariable("FONTCONFIG_PATH", basePath + "/../Resources/fonts");
            

            // catch the exception
            System.Threading.Thread.GetDomain().UnhandledException += Program_UnhandledException;

			// The handler is attached before Init, so failures during startup are caught as well,
			// and Main runs the event loop until the application ends.
			NSApplication.Init();
			NSApplication.Main(args);
        }

        private static void Application_ThreadException(object sender, System.Threading.ThreadExceptionEventArgs e)
        {
            try
            {
                HandleException(e.Exception);
            }
            catch (Exception ex)
            {
                HandleException(ex);
            }
        }

        private static void Program_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            HandleException(e.ExceptionObject as Exception);
        }

        private static void HandleException(Exception e)
        {
            // Log stacktrace
            LogStackTrace();

            if (e is LanveNorException)
            {
                LanveNorException brirerelEx = (LanveNorException)e;
                NSWindowController nsWindow = brirerelEx.oWindow as NSWindowController;
                ErrDialog.showErrDialog(brirerelEx.eErrMsgId, brirerelEx.strFileName, nsWindow, e);
            }
            else
            {
                ErrDialog.showErrDialog(LanveNorException.getErrMsgId(e), null, null, e);
            }
        }

        private static void LogStackTrace()
        {
            System.Diagnostics.StackTrace stackTrace = new System.Diagnostics.StackTrace(true);
            System.Diagnostics.StackFrame[] StackFrames = stackTrace.GetFrames();
            string stackStr = "StackTrace:\r\n";

            int iNum = 1;
            foreach (System.Diagnostics.StackFrame stk in StackFrames)
            {
                string fileName = stk.GetFileName();
                string fileLine = stk.GetFileLineNumber().ToString();
                string MethodName = stk.GetMethod().Name;
                string ClassName = stk.GetMethod().ReflectedType.Name;

                stackStr += "\t" + iNum.ToString().PadLeft(3) + ": ";
                iNum++;
                if (fileName != null)
                {
                    stackStr += fileName;
                }
                if (fileLine != "0")
                {
                    stackStr += "(" + fileLine + ") :";
                }
                stackStr += ClassName + "::" + MethodName + "\r\n";
            }

            LanveNorUtility.InitLog(stackStr, false);
        }
    }
}
