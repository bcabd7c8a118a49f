/*
 * Runs the application as a single instance with visual styles, with the given window as main
 * form. When another launch is attempted, its first two command-line arguments are turned into run
 * info by Program.setApplicationRunKind and handed to a worker thread. That thread polls until the
 * main window's isShowDialog is false, pauses, and forwards the request to the window only if no
 * newer one has arrived.
 */
using System;
using System.Linq;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.ApplicationServices;
using LanveNor.Common;

namespace LanveNor
{
    class StrutUp : WindowsFormsApplicationBase
    {
        /// <summary>
        /// Latest request seen by any worker thread; each worker compares it with its own request
        /// to detect a newer launch.
        /// </summary>
        private ApplicationRunInfo m_info = null;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public StrutUp(MainWindow mainWindow)
        {
            this.EnableVisualStyles = true;
            this.IsSingleInstance = true;
            this.MainForm = mainWindow;
            this.StartupNextInstance += new Microsoft.VisualBasic.ApplicationServices.StartupNextInstanceEventHandler(this.StrutUp_StartupNextInstance);
        }
        void StrutUp_StartupNextInstance(object sender, StartupNextInstanceEventArgs e)
        {
            LanveNorUtility.InitLog("StrutUp_StartupNextInstance", false);
            // Both index 0 and 1 are read below, so fewer than two arguments are rejected; any
            // extra are ignored.
            if (e.CommandLine.Count <= 1)
            {
                LanveNorUtility.InitLog("invalid argument count", false);
                return;
            }
            string[] args = new string[2] { e.CommandLine[0], e.CommandLine[1] };
            ApplicationRunInfo info = Program.setApplicationRunKind(args);
            if (info != null)
            {
                // A separate thread keeps the sleeps below from blocking the event handler.
                System.Threading.Thread th = new System.Threading.Thread(new System.Threading.ParameterizedThreadStart(setExternalAppRun));
                th.Start(info);
            }
        }

        private void setExternalAppRun(object _info)
        {
          
            ApplicationRunInfo info = _info as ApplicationRunInfo;
            m_info = info;
            //初期起動が遅い場合はメインウィンドウが初期化されるまで待つ
            MainWindow mainWindow;
            // Checks only after a 100 ms sleep, so at least 100 ms pass even when the window is
            // ready.
            do
            {
                System.Threading.Thread.Sleep(100);
                mainWindow = MainWindow.GetInstance(m_info);
            } while (mainWindow.isShowDialog == true);

                //初期起動中に連続で外部からイベント起動された場合の対策
               // Later launches overwrite m_info, so after this pause only the newest request
               // is passed on.
               System.Threading.Thread.Sleep(2000);
               if (object.ReferenceEquals(m_info, info))
               {
                  MainWindow mw = MainWindow.GetInstance(null);
                  // Invoke runs the call on the window's UI thread.
                  mw.Invoke(new LanveNor.MainWindow.setExternalAppRunDelegate(mw.setExternalAppRunInvoke), new Object[] { info });
               }
        }



    }
}
