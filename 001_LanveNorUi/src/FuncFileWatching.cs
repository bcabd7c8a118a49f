/*
 * Runs a background thread that first waits 5 s, then keeps posting AppDelegate.FuncFileWatch to
 * the main thread about every 3.1 s. While paused, it idles in 100 ms steps. RunStart creates and
 * starts the thread. RunEndFlgSetOnly clears the running flag, and RunEnd also drops the thread
 * reference. The loop continues only while the flag is set and watchThread is the current thread,
 * so replacing or clearing watchThread stops an older loop.
 */
using Foundation;
using LanveNor.Common;
using LanveNor.Ui;

using System;
using System.Threading;

namespace LanveNor.Ui
{
    public class FuncFileWatching
    {
        /// <summary>
        /// Both lock objects are static and shared by every instance. The first guards _pause
        /// through Pause; the second guards the flag, the thread reference and the posting step.
        /// </summary>
        private static Object syncPauseObjct1 = new object();
        private static Object syncPauseObjctEnd = new object();
        bool bThreadRunningFlg;

        Thread watchThread;

        private bool _pause;
        public bool Pause
        {
            get
            {
                bool pause = false;
                lock (syncPauseObjct1)
                {
                    pause = this._pause;
                }
                return pause;
            }
            set
            {
                lock (syncPauseObjct1)
                {
                    LanveNorUtility.Log("[FuncFileWatching] Pause set : [ " + value.ToString() + " ]", false);
                    this._pause = value;
                }
            }
        }

        /// <summary>
        /// Never changed by RunStart, so every started thread waits 5000 ms before its first post.
        /// </summary>
        int initSleepTimeMsec = 5000;
        int runSleepTimeMsecCnt = 30;
        int runSleepTimeMsec = 100;
        int pauseSleepTimeMsec = 100;

        public FuncFileWatching()
        {
        }

        public void RunStart(bool bStart)
        {
            if (bStart == false)
            {
                return;
            }

            // Restores pause and the timings that RunEndFlgSetOnly shortens, so a restarted
            // watcher returns to the normal cadence.
            _pause = false;
            runSleepTimeMsecCnt = 30;
            runSleepTimeMsec = 100;
            pauseSleepTimeMsec = 100;
            // The flag and the thread reference are set together under the lock that the worker
            // holds while deciding whether to post.
            lock (syncPauseObjctEnd)
            {
                watchThread = new Thread(fileWacting);
                bThreadRunningFlg = true;
            }
            // If Start throws, the failure is only logged; the flag stays true and watchThread
            // keeps the unstarted thread.
            try
            {
                watchThread.Start();
            }
            catch (Exception exGetImage)
            {
                LanveNorUtility.Log(
                    "[FuncFileWatching : exception]  : " +
                    "ex=["
                    + exGetImage.Message + " : "
                    + exGetImage.InnerException?.ToString() + "] ", false);
            }
        }

        public void RunEndFlgSetOnly()
        {
            lock (syncPauseObjctEnd)
            {
                // Clears the flag but keeps watchThread, so the worker exits at its next flag
                // check. Holding the lock through the 10 ms sleep keeps the worker from posting
                // meanwhile.
                bThreadRunningFlg = false;

                // 処理を速くする
                runSleepTimeMsec = 10;
                pauseSleepTimeMsec = 10;
                runSleepTimeMsecCnt = 1;
                Thread.Sleep(10);
            }
        }

        public void RunEnd()
        {
            lock (syncPauseObjctEnd)
            {
                bThreadRunningFlg = false;
                // Even if a later RunStart sets the flag again, this worker fails the identity
                // check against the new thread and exits.
                watchThread = null;
                LanveNorUtility.Log("[FuncFileWatching] : RunEnd:  end set (OK)", false);

            }
        }

        [Export("fileWacting:")]
        private void fileWacting()
        {
            Thread.Sleep(initSleepTimeMsec);

            LanveNorUtility.Log("[FuncFileWatching] start", false);
            while (bThreadRunningFlg && watchThread == Thread.CurrentThread)
            {
                if (!_pause)
                {
                    lock (syncPauseObjctEnd)
                    {
                        // Rechecked under the lock, so a stop or pause that lands between the
                        // outer check and here prevents one more post.
                        if (!_pause && bThreadRunningFlg && watchThread == Thread.CurrentThread)
                        {
                            Microsoft.Maui.ApplicationModel.MainThread.BeginInvokeOnMainThread(() =>
                            {
                                (UIKit.UIApplication.SharedApplication.Delegate as AppDelegate).FuncFileWatch();
                            });
                        }
                    }
                    // The bound is inclusive: a count of 30 gives 31 sleeps of 100 ms, about 3.1
                    // s, cut short by a stop or a pause.
                    for (int i = 0; i <= runSleepTimeMsecCnt; i++)
                    {
                        if (bThreadRunningFlg == false)
                        {
                            break;
                        }
                        if (_pause)
                        {
                            break;
                        }
                        Thread.Sleep(runSleepTimeMsec);
                    }
                }
                else
                {
                    Thread.Sleep(pauseSleepTimeMsec);
                }
            }

            LanveNorUtility.Log("[FuncFileWatching] end **", false);
        }
    }
}
