/*
 * Starts the program as a single instance guarded by a named mutex, and routes all start-up and
 * unhandled failures to one crash path. A second launch that carries arguments waits, obtains the
 * window through MainWindow.GetInstanceForDoubleBoot and runs StrutUp with those arguments; a
 * second launch without arguments just returns. The first launch sets up Windows Forms, turns the
 * first argument into an ApplicationRunInfo, creates the main window and runs StrutUp. Any
 * exception that reaches a handler is logged, written as a minidump, shown in an error dialog, and
 * then ends the process. The file also holds ReviewWindow's delegate types and enums, and two
 * ToolStrip hosts.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace LanveNor
{
    public partial class ReviewWindow : Form
    {
        private delegate void ZoomPictbox_SelectRatioDelegate();

        private delegate void cancelFuncDelegate(LanveNor.Common.E_AppCtrlID iCtrlID);

        private delegate void delegate_checkPaletteChange();

        private delegate void getEditImageRequestDelegate(LanveNor.Common.E_RPEventID eID);

        private delegate void setProgressValueDelegate(int iPercentage, LanveNor.Main.MainProcess.FuncImagePram param);

        private delegate void showErrDialogDelegate(LanveNor.Common.E_ErrMsgID eErrMsgId, string strSubMes, object form);

        private delegate void updateReviewWindow(bool isCalledPaletteCtrl);

        private delegate void windowInfoUpdateDelegate();

        public enum ChgDir
        {
            Change,
            Original
        }

        public enum MouseState
        {
            EnterPictBox,
            EnterImage,
            Stay
        }

        [ToolStripItemDesignerAvailability(ToolStripItemDesignerAvailability.ToolStrip | ToolStripItemDesignerAvailability.StatusStrip)]
        public class ToolStripMultiControllersMid : ToolStripControlHost
        {
            public ToolStripMultiControllersMid()
                : base(new LanveNor.Ui.Control.ctmRvToolctrlMidS())
            {
            }
        }

        [ToolStripItemDesignerAvailability(ToolStripItemDesignerAvailability.ToolStrip | ToolStripItemDesignerAvailability.StatusStrip)]
        public class ToolStripMultiControllersRight : ToolStripControlHost
        {
            public ToolStripMultiControllersRight()
                : base(new LanveNor.Ui.Control.ctmRvToolctrlRightS())
            {
            }
        }
    }
}

namespace LanveNor
{
    internal static class Program
    {
        /// <summary>
        /// Set by GetInstanceForDoubleBoot on a second launch, or by GetInstance on the first; it
        /// stays null if GetInstance throws.
        /// </summary>
        private static MainWindow m_mainWindow;

        [STAThread]
        private static void Main()
        {
            // The handler is attached before the log server is started, so ApplicationExit always
            // has it available to stop the server.
            Application.ApplicationExit += LanveNor.Common.LanveNorUtility.LogServerStopEventHandler;
            LanveNor.Common.LanveNorUtility.StartLogServerDefalutSetting();
            LanveNor.Common.LanveNorUtility.InitLog("Main() start", isSave: false);
            string[] commandLineArgs = Environment.GetCommandLineArgs();
            // initiallyOwned only takes effect when this call creates the mutex; createdNew is
            // false when another process already has a mutex of this name.
            Mutex mutex = new Mutex(initiallyOwned: true, "Processes", out var createdNew);
            if (!createdNew)
            {
                LanveNor.Common.LanveNorUtility.InitLog("Process already started", isSave: false);
                // Element 0 is the program path, so a length above 1 means at least one user
                // argument was given.
                if (1 < commandLineArgs.Length)
                {
                    Thread.Sleep(2000);
                    m_mainWindow = MainWindow.GetInstanceForDoubleBoot();
                    StrutUp strutUp = new StrutUp(m_mainWindow);
                    strutUp.Run(commandLineArgs);
                }
                // This process never owned the mutex, so it returns here rather than reaching
                // ReleaseMutex, which throws for a non-owner.
                return;
            }
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(defaultValue: false);
            // Both handlers are registered before the window is created, so exceptions raised
            // during creation also reach HandleException.
            Application.ThreadException += Application_ThreadException;
            Thread.GetDomain().UnhandledException += Program_UnhandledException;
            bool mainWindowCreated = false;
            try
            {
                // setApplicationRunKind may return null (no argument, missing file, or rejected
                // file), and that null is passed on to GetInstance.
                m_mainWindow = MainWindow.GetInstance(setApplicationRunKind(commandLineArgs));
                mainWindowCreated = true;
            }
            catch (TypeInitializationException)
            {
                LanveNor.Common.LanveNorUtility.InitLog("necessary dlls NOT found", isSave: false);
                MessageBox.Show(getErrorMsgWithEnvironmentLang());
                Application.Exit();
            }
            catch (FileNotFoundException)
            {
                LanveNor.Common.LanveNorUtility.InitLog("necessary dlls NOT found", isSave: false);
                MessageBox.Show(getErrorMsgWithEnvironmentLang());
                Application.Exit();
            }
            // mainWindowCreated stays false when start-up failed, so the run step is skipped and control falls
            // through to releasing the mutex.
            if (mainWindowCreated)
            {
                StrutUp strutUp2 = new StrutUp(m_mainWindow);
                LanveNor.Common.LanveNorUtility.InitLog("run application", isSave: false);
                strutUp2.Run(commandLineArgs);
            }
            // Reached after Run returns, or after a failed start-up.
            mutex.ReleaseMutex();
        }

        private static void Application_ThreadException(object sender, ThreadExceptionEventArgs e)
        {
            // If HandleException throws while handling, it is called once more with that new
            // exception; a failure in the retry propagates.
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
            Exception ex = e.ExceptionObject as Exception;
            HandleException(ex);
        }

        /// <summary>
        /// Logs the target method, HResult and full text, then the current stack; writes
        /// CrashDump.dmp under the local application data log folder, shows the error dialog, and
        /// exits. FileMode.Create overwrites the dump from any earlier crash, and CreateDirectory
        /// does nothing when the folder exists.
        /// </summary>
        private static void HandleException(Exception e)
        {
            LanveNor.Common.LanveNorUtility.InitLog("Exception TargetSite.Name = " + e.TargetSite.Name, isSave: false);
            LanveNor.Common.LanveNorUtility.InitLog("Exception HResult = " + e.HResult.ToString(), isSave: false);
            LanveNor.Common.LanveNorUtility.InitLog(e.ToString(), isSave: false);
            LogStackTrace();
            string folderPath = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
            folderPath += "\\DORTANEX\\NorvaTro";
            folderPath += "\\Log";
            Directory.CreateDirectory(folderPath);
            folderPath += "\\CrashDump.dmp";
            using (FileStream fileStream = new FileStream(folderPath, FileMode.Create, FileAccess.ReadWrite, FileShare.Write))
            {
                LanveNor.Common.MiniDump.Write(fileStream.SafeFileHandle, LanveNor.Common.MiniDump.Option.Normal);
            }
            // LanveNorException carries its own message id, file name and owner window for the
            // dialog; other exceptions are mapped to a message id from the exception itself.
            if (e is LanveNor.Common.LanveNorException)
            {
                LanveNor.Common.LanveNorException ex = (LanveNor.Common.LanveNorException)(object)e;
                LanveNor.Ui.Common.ErrDialog.showErrDialog(ex.eErrMsgId, ex.strFileName, ex.oWindow, e);
            }
            else
            {
                LanveNor.Ui.Common.ErrDialog.showErrDialog(LanveNor.Common.LanveNorException.getErrMsgId(e), null, null, e);
            }
            // Exits with code 0 for every exception once the dialog returns.
            Environment.Exit(0);
        }

        private static void LogStackTrace()
        {
            // Captures the stack of the current thread at this point, that is, the handler's own
            // call chain, not the stack stored in the exception.
            StackTrace stackTrace = new StackTrace(fNeedFileInfo: true);
            StackFrame[] frames = stackTrace.GetFrames();
            string text = "StackTrace:\r\n";
            int frameNo = 1;
            foreach (StackFrame stackFrame in frames)
            {
                string fileName = stackFrame.GetFileName();
                string lineNumber = stackFrame.GetFileLineNumber().ToString();
                string name = stackFrame.GetMethod().Name;
                string className = stackFrame.GetMethod().ReflectedType.Name;
                // Frame numbers are right-aligned to three characters, e.g. frame 1 with file info
                // gives a line like "\t  1: path(42) :Class::Method".
                text = text + "\t" + frameNo.ToString().PadLeft(3) + ": ";
                frameNo++;
                if (fileName != null)
                {
                    text += fileName;
                }
                // GetFileLineNumber returns 0 when no line information is available, so the "(n)
                // :" part is left out in that case.
                if (lineNumber != "0")
                {
                    text = text + "(" + lineNumber + ") :";
                }
                text = text + className + "::" + name + "\r\n";
            }
            LanveNor.Common.LanveNorUtility.InitLog(text, isSave: false);
        }

        private static string getErrorMsgWithEnvironmentLang()
        {
            string result = null;
            string name = Thread.CurrentThread.CurrentCulture.Name;
            // Only the first two letters of the culture name are used: "ja-JP" selects the
            // Japanese text, while "en-US" and every other culture get the same English text.
            switch (name.Substring(0, 2))
            {
                case "ja":
                    result = "DORTANEX Photo Proを起動するためのファイルがロードできません。\nDORTANEX Photo Proを再インストールしてください。";
                    break;
                case "en":
                    result = "Necessary DLLs cannot be found.\nPlease update to the latest version of DORTANEX Photo Pro.";
                    break;
                default:
                    result = "Necessary DLLs cannot be found.\nPlease update to the latest version of DORTANEX Photo Pro.";
                    break;
            }
            return result;
        }

        /// <summary>
        /// Returns null for a null array, for a single element, or for a first argument that names
        /// no existing file. When that file is accepted by IsBRIRERELAppFile, it returns the file
        /// path and its directory. Only the first argument is examined; any further arguments are
        /// ignored here.
        /// </summary>
        public static ApplicationRunInfo setApplicationRunKind(string[] cmds)
        {
            if (cmds == null)
            {
                return null;
            }
            ApplicationRunInfo applicationRunInfo = null;
            if (cmds.Length > 1 && File.Exists(cmds[1]))
            {
                if (LanveNor.Ui.Common.BusinessLogic.IsBRIRERELAppFile(cmds[1]))
                {
                    applicationRunInfo = new ApplicationRunInfo();
                    applicationRunInfo.strPathFile = cmds[1];
                    // The directory is everything before the last separator, e.g. "C:\a\b.x" gives
                    // "C:\a".
                    applicationRunInfo.strPathDirectory = cmds[1].Substring(0, cmds[1].LastIndexOf(Path.DirectorySeparatorChar));
                }
                else
                {
                    // After the dialog, null is returned, so start-up goes on as if no file had
                    // been given.
                    LanveNor.Ui.Common.ErrDialog.showErrDialog(LanveNor.Common.E_ErrMsgID.E_ERRMSG_C_07, null, null, null);
                    return null;
                }
            }
            return applicationRunInfo;
        }
    }
}

namespace LanveNor
{
    /// <summary>
    /// Filled only by setApplicationRunKind, which always sets both properties together.
    /// </summary>
    public class ApplicationRunInfo
    {
        public string strPathDirectory { get; set; }

        public string strPathFile { get; set; }
    }
}
