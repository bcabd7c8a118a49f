/*
 * Runs a full-screen slideshow of preview images. StartSlideShow starts a BackgroundWorker that
 * loads, rotates and appends a preview for each item to imageList, and it starts playback on the
 * main thread once the first image is in. A repeating NSTimer then calls execReadFileOrQuit, which
 * shows imageList[m_currentIndex] through goTransitionAction and advances the index. When the
 * image is not ready yet, it polls again after 0.1 s. When loading has ended and the images have
 * run out, or a cancel is pending, it stops the timer and asks the view to quit. terminate
 * disposes the timer, the worker and the images.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Common_MAUI.Common;
using CoreGraphics;
using Foundation;
using ImageProcessingManager_MAUI.Common;
using MainProcess_MAUI;
using ObjCRuntime;
using SkiaSharp;
using UIKit;
using Microsoft.Maui.Layouts;
using LanveNor.Common;
using LanveNor.Manager.PreferenceManager;
using LanveNor.Ui.Common;
using LanveNor.Ui.Common.CtmParameter;
using LanveNor.Ui.Control;
using LanveNor.Ui.View;
using LanveNor.Main.MainProcess;

namespace LanveNor.Ui.Control
{
    public class FullScreenViewController : UIViewController
    {
        /// <summary>
        /// Slides in display order. goTransitionAction passes m_items[m_currentIndex] to the view
        /// together with imageList[m_currentIndex].
        /// </summary>
        List<CtmListViewItem> m_items;
        /// <summary>
        /// Index of the next image to show; only execReadFileOrQuit advances it.
        /// </summary>
        private int m_currentIndex;
        /// <summary>
        /// Set by the worker after its loop ends, including on cancel. It lets execReadFileOrQuit
        /// treat running out of loaded images as the end rather than a reason to wait.
        /// </summary>
        private bool m_isAllImagesLoaded;
        private string m_transitionStyle;
        private double m_displaySec;
        private bool m_loop;
        /// <summary>
        /// Repeating timer that drives slide changes; execTimer creates it and cancelTimer clears
        /// it.
        /// </summary>
        private NSTimer m_TTimer;

        BackgroundWorker backWarker;
        public delegate void ShowFullScreenWindowDelegate();
        public ShowFullScreenWindowDelegate ShowFullScreenWindowIfNeeded;
        /// <summary>
        /// Counts consecutive exceptions in execReadFileOrQuit and is reset after each successful
        /// step.
        /// </summary>
        private int retryCnt = 0;
        /// <summary>
        /// The worker appends to this list under a lock. Entries become null after display when
        /// Loop is off, and terminate disposes them all and sets the list to null.
        /// </summary>
        private List<SKImage> imageList = new List<SKImage>();   
        private int maxRetry = 10;

        /// <summary>
        /// Marshals to the main thread and requests cancellation once. It then runs
        /// execReadFileOrQuit, which sees the pending cancel, stops the timer and asks the view to
        /// quit.
        /// </summary>
        public void WorkerCancel(object sender, EventArgs e)
        {
            InvokeOnMainThread(() =>
            {
                if (backWarker != null)
                {
                    if (!backWarker.CancellationPending)
                    {
                        backWarker.CancelAsync();
                        execReadFileOrQuit(null);
                    }
                }
            });
        }

        public List<CtmListViewItem> items
        {
            set => m_items = value;
        }

        public double DisplaySec  //スライド表示時間
        {
            get => m_displaySec;
            set => m_displaySec = value;
        }

        public bool Loop  //ループ表示
        {
            get => m_loop;
            set => m_loop = value;
        }

        /// <summary>
        /// Only a changed value is passed to the view. Reading View here loads the view first if it
        /// is not loaded yet.
        /// </summary>
        public string TransitionStyle
        {
            set
            {
                System.Console.WriteLine("FullScreenViewController.TransitionStyle = " + value + " called.");
                if (m_transitionStyle != value)
                {
                    m_transitionStyle = value;
                    View.UpdateSubviewsWithTransition(m_transitionStyle);
                }
            }
        }

        public FullScreenViewController()
        {
            Initialize();
        }

        private void Initialize()
        {
            // Defaults: no transition style, 5 seconds per slide, no looping and no timer.
            m_transitionStyle = "";
            m_displaySec = 5;
            m_loop = false;
            m_TTimer = null;
        }

        /// <summary>
        /// Typed access to the view created in LoadView; the cast assumes base.View is a
        /// FullScreenView.
        /// </summary>
        public new FullScreenView View => (FullScreenView)base.View;

        public override void LoadView()
        {
            base.View = new FullScreenView();
        }

        public override void ViewDidLoad()
        {
            base.ViewDidLoad();
        }

        public override void AwakeFromNib()
        {
            base.AwakeFromNib();
        }

        /// <summary>
        /// Requires items to be set first. Subscribes to the view's end-key event, resets the index
        /// and the load flag, and then starts the worker; display begins from the worker through
        /// execTimer(0).
        /// </summary>
        public void StartSlideShow()
        {
            View.HandlerKeyEnd += HandleKeyEnd;
            PreferenceManager.getSystemVersion();
            m_currentIndex = 0;
            m_isAllImagesLoaded = false;
            // Number of images loaded before playback starts; with 1, the first loaded image
            // starts the show.
            const int PLAY_START_COUNT = 1;
            backWarker = new BackgroundWorker
            {
                WorkerSupportsCancellation = true
            };
            float IMAGE_CHECK_SIZE = 1000f;
            backWarker.DoWork +=
                delegate(object sender, DoWorkEventArgs e)
                {
                    // firstDraw records that some image was loaded, and draw records that playback
                    // was already started. The check after the loop depends on both.
                    bool firstDraw = false;
                    bool draw = false;
                    BackgroundWorker worker = (BackgroundWorker)sender;
                    List<SKImage> images = imageList;
                    for (int i = 0; i < m_items.Count; i++)
                    {
                        CtmListViewItem item = m_items[i];
                        SKImage previewImage = null;
                        if (worker.CancellationPending)
                        {
                            break;
                        }

                        // Up to 20 attempts per item, 100 ms apart, so an item whose preview is
                        // still null after about 2 seconds is skipped. An exception retries at
                        // once, without the sleep.
                        for (int j = 0; j < 20; j++)
                        {
                            try
                            {
                                LanveNor.Main.MainProcess.MainProcess.getInstance().getPreviewImage(item.imageFileInfoItem.imageFileInfo,
                                    ref previewImage);
                            }
                            catch (Exception)
                            {
                                continue;
                            }

                            if (worker.CancellationPending)
                            {
                                previewImage?.Dispose();
                                previewImage = null;
                                break;
                            }

                            if (previewImage != null)
                            {
                                break;
                            }

                            System.Threading.Thread.Sleep(100);
                        }

                        // Either a cancel arrived during the attempts or the inner loop broke on
                        // it; any image still held is disposed before the worker stops.
                        if (worker.CancellationPending)
                        {
                            if (previewImage != null)
                            {
                                previewImage.Dispose();
                                previewImage = null;
                            }
                            break;
                        }

                        if (previewImage != null)
                        {
                            BusinessLogic.ImageRotate(ref previewImage, item.imageFileInfoItem.imageFileInfo);

                            if ((previewImage.Width > IMAGE_CHECK_SIZE) ||
                                (previewImage.Height > IMAGE_CHECK_SIZE))
                            {
                                float checkValue = IMAGE_CHECK_SIZE / Math.Max(previewImage.Width,
                                    previewImage.Height);

                                SKBitmap checkImageBmp = SKBitmap.FromImage(previewImage);
                                previewImage.Dispose();
                                previewImage = null;
                                previewImage = SKImage.FromBitmap(checkImageBmp);
                            }

                            // This lock is shared with terminate, which disposes the list.
                            // Checking for a cancel inside the lock keeps an image from being
                            // added once cancellation is pending.
                            lock (images)
                            {
                                if (worker.CancellationPending)
                                {
                                    previewImage.Dispose();
                                    previewImage = null;
                                    break;
                                }

                                images.Add(previewImage);
                            }
                            firstDraw = true;
                            // With more items than PLAY_START_COUNT, playback starts when i is
                            // PLAY_START_COUNT - 1, which is 0; otherwise it starts at the last
                            // item. Example: 5 items start at i 0, and a single item also starts
                            // at i 0 through the second clause.
                            if (((PLAY_START_COUNT < m_items.Count) && (i == (PLAY_START_COUNT - 1))) ||
                                ((PLAY_START_COUNT >= m_items.Count) && (i == (m_items.Count - 1))))
                            {
                                // Posted to the main thread so the scheduled timer lands on that
                                // run loop and the view is used only there.
                                InvokeOnMainThread(() => { execTimer(0); });
                                draw = true;
                            }
                        }
                    }

                    m_isAllImagesLoaded = true;
                    // Covers the case where the item at the start index gave no image: if any
                    // image loaded but playback never started, it starts now.
                    if (firstDraw && !draw)
                    {
                        InvokeOnMainThread(() => { execTimer(0); });
                    }
                }
            ;
            backWarker.RunWorkerCompleted +=
                delegate(object sender, RunWorkerCompletedEventArgs e)
                {
                };
            backWarker.RunWorkerAsync();
        }

        protected override void Dispose(bool disposing)
        {
            terminate();
            View.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// With 0, shows the first slide at once. It then schedules a repeating timer whose
        /// interval is DisplaySec plus the view's TransitionSec; for example, 5 s and 1 s give a
        /// new slide every 6 s. Does nothing once terminate has cleared the worker.
        /// </summary>
        private void execTimer(double nextScheduleSec)
        {
            if (backWarker == null)
            {
                return;
            }

            if (nextScheduleSec == 0)
            {
                execReadFileOrQuit(null);
            }

            m_TTimer = NSTimer.CreateRepeatingScheduledTimer((DisplaySec + View.TransitionSec),
                delegate { execReadFileOrQuit(null); });
        }

        private void forceClose()
        {
            backWarker.CancelAsync();
            View.OnRequestedQuit(this, new EventArgs());
        }

        /// <summary>
        /// Exported under an Objective-C selector so that PerformSelector can call it again after a
        /// delay.
        /// </summary>
        [Export ("execReadFileOrQuit:")]
        private void execReadFileOrQuit(NSObject sender)
        {
            if (backWarker == null || imageList == null)
            {
                return;
            }

            var now = DateTime.Now;
            // The show path runs only while no cancel is pending and an image has been loaded at
            // the current index.
            if (!backWarker.CancellationPending && (m_currentIndex < imageList.Count))
            {
                try
                {
                    ShowFullScreenWindowIfNeeded();
                    // goTransitionAction returns false when the image slot is missing or null; the
                    // step is then retried after 0.1 s without advancing.
                    if (goTransitionAction(this))
                    {
                        m_currentIndex++;
                        // Without Loop the index stays at Count, so the next tick takes the else
                        // branch and ends the show once loading has finished.
                        if (m_currentIndex >= imageList.Count)
                        {
                            if (Loop)
                            {
                                m_currentIndex = 0;
                            }
                        }
                        retryCnt = 0;
                    }
                    else
                    {
                        this.PerformSelector(new Selector("execReadFileOrQuit:"), this, 0.1);
                    }
                }
                catch (Exception)
                {
                    // On an exception, the step is retried after 0.1 s up to maxRetry (10) times;
                    // after that the current image is skipped.
                    if (retryCnt < maxRetry)
                    {
                        retryCnt++;
                        this.PerformSelector(new Selector("execReadFileOrQuit:"), this, 0.1);
                        System.Threading.Thread.Sleep(5);
                    }
                    else
                    {
                        retryCnt = 0;
                        m_currentIndex++;
                    }
                }
            }
            else
            {
                // While images remain to load and nothing is cancelled, polling continues every
                // 0.1 s. Otherwise the show is over, so the timer stops and the view is asked to
                // quit.
                if (!m_isAllImagesLoaded && !backWarker.CancellationPending)
                {
                    this.PerformSelector(new Selector("execReadFileOrQuit:"), this, 0.1);
                }
                else
                {
                    cancelTimer();
                    View.OnRequestedQuit(this, new EventArgs());
                }

            }
        }

        /// <summary>
        /// Only requests cancellation and unsubscribes. The next timer tick or poll then finds the
        /// pending cancel and quits.
        /// </summary>
        private void HandleKeyEnd(object sender, EventArgs e)
        {
            backWarker.CancelAsync();
            View.HandlerKeyEnd -= HandleKeyEnd;
        }

        private void cancelTimer()
        {
            if (m_TTimer != null)
            {
                m_TTimer.Invalidate();
                m_TTimer.Dispose();
                m_TTimer = null;
            }
        }

        /// <summary>
        /// Cancels the timer and any pending delayed calls first, so no further execReadFileOrQuit
        /// step runs while the worker and images are torn down. The lock waits for any add the
        /// worker has in progress.
        /// </summary>
        private void terminate()
        {
            cancelTimer();
            NSObject.CancelPreviousPerformRequest(this);
            if (backWarker != null)
            {
                backWarker.CancelAsync();
                backWarker.Dispose();
                backWarker = null;
            }

            if (imageList != null)
            {
                lock (imageList)
                {
                    for (int i = 0; i < imageList.Count; i++)
                    {
                        if (imageList[i] != null)
                        {
                            imageList[i].Dispose();
                            imageList[i] = null;
                        }
                    }

                    imageList.Clear();
                }
                imageList = null;
            }

            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Also returns true when a cancel is pending, without showing anything, so the caller
        /// still advances. With Loop off, the shown image is disposed and its slot set to null, so
        /// each image is shown once; with Loop on, the images are kept for later rounds.
        /// </summary>
        public bool goTransitionAction(NSObject sender)
        {
            if (imageList.Count <= m_currentIndex)
                return false;
            if (!backWarker.CancellationPending)
            {
                SKImage image = imageList[m_currentIndex];
                if (image == null)
                {
                    LanveNorUtility.Log(@"== FullScreenView [curentImage == null] return" + m_currentIndex, false);
                    return false;
                }

                View.TransitionToImage(m_items[m_currentIndex], m_items[m_currentIndex].imageFileInfoItem, image);

                if (!m_loop)
                {
                    image.Dispose();
                    image = null;
                    imageList[m_currentIndex] = null;
                }
            }

            return true;
        }

        /// <summary>
        /// Returns the display time left since preTime, or 0 once DisplaySec has passed. Example:
        /// with DisplaySec 5 and preTime 2 s ago, it returns 3.
        /// </summary>
        private double getWaitSec(DateTime preTime)
        {
            double waitSec = 0;
            var date = DateTime.Now;
            TimeSpan timeSpan;
            timeSpan = date.Subtract(preTime);
            double sec = (timeSpan.Seconds * 1000d + timeSpan.Milliseconds) / 1000d;
            if (sec > DisplaySec)
            {
                waitSec = 0;
            }
            else
            {
                waitSec = DisplaySec - sec;
            }
            return waitSec;
        }
    }
}
