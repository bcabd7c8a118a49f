/*
 * Keeps a cache of main images read ahead on a background thread, keyed by file name without
 * regard to case and bounded to the newest iMaxCount reads. preliminary stops and waits for any
 * running read, picks its targets, prunes the cache when the list was reopened, then starts a new
 * thread. preliminaryStop raises a cancel flag that the thread checks before each file and again
 * before storing an image. Every change to the cache happens under m_preliminaryLock.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading;
using LanveNor.Common;
using LanveNor.Manager.FileIOManager;

namespace LanveNor.Main.MainProcess
{
    /// <summary>
    /// 先行読込 (プレロード)
    /// The browse window hands the files it expects to be opened next; a background thread reads
    /// their main (preview) images ahead, so that getPreviewImage gives them without reading the
    /// file again. The windows stop it while they develop an image.
    /// </summary>
    public partial class MainProcess
    {
        /// <summary>アプリケーション終了中 (閉じるボタンが押された)</summary>
        public static bool AppClosing = false;

        /// <summary>先行読込スレッドが動作中</summary>
        public bool m_isPreliminary = false;

        /// <summary>先行読込の一覧が有効 (false: 一覧が開き直され、次の先行読込で古い画像を捨てる)</summary>
        public bool m_isOpen = false;

        private Thread m_preliminaryThread = null;
        /// <summary>
        /// Volatile so that the reading thread sees a stop raised on another thread without taking
        /// the lock.
        /// </summary>
        private volatile bool m_bPreliminaryCancel = false;
        /// <summary>
        /// Guards both m_preliminaryImages and m_preliminaryOrder, which must change together.
        /// </summary>
        private readonly object m_preliminaryLock = new object();
        /// <summary>先行読込した画像 (ファイル名 → メイン画像)、読込順</summary>
        private readonly Dictionary<string, Image> m_preliminaryImages = new Dictionary<string, Image>(StringComparer.OrdinalIgnoreCase);
        private readonly List<string> m_preliminaryOrder = new List<string>();

        /// <summary>
        /// 先行読込開始
        /// </summary>
        /// <param name="fileNames">読込対象 (先頭 iSelectCount 件は選択中のファイル)</param>
        /// <param name="iMaxCount">保持する画像の最大数</param>
        /// <param name="bSelect">選択変更による先行読込 (選択中のファイルだけ読む)</param>
        /// <param name="iSelectCount">fileNames の先頭にある選択中ファイルの数</param>
        public void preliminary(List<string> fileNames, int iMaxCount, bool bSelect, int iSelectCount)
        {
            // Waits for the previous thread to end, so it no longer fills the cache when the new
            // one starts; cached images stay because bClear is false.
            preliminaryStop(true, false, bSelect);
            if (AppClosing || fileNames == null)
            {
                return;
            }

            List<string> targets = new List<string>();
            // A selection change reads only the selected files at the head of the list, and
            // duplicates are skipped before they use up the limit. Example: bSelect with
            // iSelectCount 2 over [a,b,c] gives [a,b]; iMaxCount 0 gives no targets, so the thread
            // ends at once.
            int iLimit = bSelect ? Math.Min(iSelectCount, fileNames.Count) : fileNames.Count;
            for (int i = 0; i < iLimit && targets.Count < iMaxCount; i++)
            {
                if (!targets.Contains(fileNames[i]))
                {
                    targets.Add(fileNames[i]);
                }
            }

            lock (m_preliminaryLock)
            {
                // A list that was opened again keeps only the images of files still listed.
                if (!m_isOpen)
                {
                    // Iterates a copy, because removePreliminaryImage removes from
                    // m_preliminaryOrder itself.
                    foreach (string name in new List<string>(m_preliminaryOrder))
                    {
                        if (!fileNames.Contains(name))
                        {
                            removePreliminaryImage(name);
                        }
                    }
                    m_isOpen = true;
                }
            }

            // Reset only after the old thread was waited for, so the new thread does not see the
            // stop meant for the old one.
            m_bPreliminaryCancel = false;
            m_isPreliminary = true;
            m_preliminaryThread = new Thread(() => preliminaryThreadFunc(targets, iMaxCount));
            m_preliminaryThread.IsBackground = true;
            m_preliminaryThread.Start();
        }

        /// <summary>
        /// 先行読込停止
        /// </summary>
        /// <param name="bWait">スレッドの終了を待つ</param>
        /// <param name="bClear">先行読込した画像を捨てる</param>
        /// <param name="bSelect">選択変更による停止 (読込済みの画像は残す)</param>
        public void preliminaryStop(bool bWait, bool bClear, bool bSelect)
        {
            m_bPreliminaryCancel = true;
            Thread thread = m_preliminaryThread;
            // Join is skipped when called from the reading thread, which would otherwise wait for
            // its own end; without bWait the flag only asks the thread to stop at its next check.
            if (bWait && thread != null && thread.IsAlive && thread != Thread.CurrentThread)
            {
                thread.Join();
            }
            // The field and flag are cleared only for a thread that has ended; a running one
            // clears m_isPreliminary in its finally block.
            if (thread == null || !thread.IsAlive)
            {
                m_preliminaryThread = null;
                m_isPreliminary = false;
            }
            // A selection change never empties the cache, even with bClear set.
            if (bClear && !bSelect)
            {
                lock (m_preliminaryLock)
                {
                    foreach (string name in new List<string>(m_preliminaryOrder))
                    {
                        removePreliminaryImage(name);
                    }
                }
            }
        }

        /// <summary>
        /// 先行読込した画像を捨てる (ファイルが更新・削除された)
        /// </summary>
        /// <param name="fileName">ファイル名</param>
        public void preliminaryDeleteFile(string fileName)
        {
            lock (m_preliminaryLock)
            {
                removePreliminaryImage(fileName);
            }
        }

        /// <summary>
        /// 画像要求 (現像) の処理中か
        /// </summary>
        public bool isRunningGetRequestImage()
        {
            return m_lockTaken;
        }

        /// <summary>
        /// 先行読込した画像の複製を得る
        /// </summary>
        /// <returns>先行読込済みなら true</returns>
        private bool getPreliminaryImage(string fileName, ref Image img)
        {
            lock (m_preliminaryLock)
            {
                Image cached;
                if (fileName != null && m_preliminaryImages.TryGetValue(fileName, out cached))
                {
                    // A clone is returned so the caller owns and may dispose its copy, while
                    // eviction later disposes only the cached image.
                    img = (Image)cached.Clone();
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Callers must hold m_preliminaryLock; the image leaves both collections before it is
        /// disposed.
        /// </summary>
        private void removePreliminaryImage(string fileName)
        {
            Image cached;
            if (fileName != null && m_preliminaryImages.TryGetValue(fileName, out cached))
            {
                m_preliminaryImages.Remove(fileName);
                m_preliminaryOrder.Remove(fileName);
                cached.Dispose();
            }
        }

        private void preliminaryThreadFunc(List<string> targets, int iMaxCount)
        {
            FileIOManager fileIoManager = new FileIOManager();
            try
            {
                foreach (string fileName in targets)
                {
                    // Checked before each file, so a stop takes effect after the current read at
                    // the latest.
                    if (m_bPreliminaryCancel || AppClosing)
                    {
                        break;
                    }
                    lock (m_preliminaryLock)
                    {
                        if (m_preliminaryImages.ContainsKey(fileName))
                        {
                            continue;
                        }
                    }

                    ImageFileInfo fileInfo = new ImageFileInfo();
                    Image img = null;
                    try
                    {
                        if (fileIoManager.readFileInfo(fileName, fileInfo) != EmReturn.OK ||
                            fileIoManager.readMainImage(fileInfo, ref img) != EmReturn.OK || img == null)
                        {
                            continue;
                        }
                    }
                    catch (Exception ex)
                    {
                        LanveNorUtility.Log("preliminary read failed " + fileName + " : " + ex.Message, false);
                        continue;
                    }

                    lock (m_preliminaryLock)
                    {
                        // A stop raised during the read discards the fresh image, so a cache
                        // cleared by preliminaryStop does not gain one afterwards.
                        if (m_bPreliminaryCancel)
                        {
                            img.Dispose();
                            break;
                        }
                        m_preliminaryImages[fileName] = img;
                        m_preliminaryOrder.Add(fileName);
                        // The oldest images go first when more than the maximum are kept.
                        while (m_preliminaryOrder.Count > iMaxCount)
                        {
                            // Example: with iMaxCount 3 and order [a,b,c], storing d gives
                            // [a,b,c,d]; the loop disposes a, leaving [b,c,d].
                            removePreliminaryImage(m_preliminaryOrder[0]);
                        }
                    }
                }
            }
            finally
            {
                // Runs on every exit, including a break or an exception, so the flag drops even
                // when nobody waits for the thread.
                m_isPreliminary = false;
            }
        }
    }
}
