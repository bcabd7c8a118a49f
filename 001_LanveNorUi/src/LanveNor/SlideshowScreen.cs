/*
 * Shows a list of image items as a full-screen, borderless slideshow with animated transitions
 * between slides. Loading the form starts a background worker that fetches each item's preview,
 * rotates it and caps its longer side at 1000 pixels, then appends it to a list that the UI thread
 * reads while loading goes on. Once the second preview (or the last one, for short lists) is
 * ready, the first slide is shown. Two timers then take turns: the frame timer advances a ten-step
 * transition, and the duration timer holds each finished slide before moving on. Paint draws
 * either the held slide or the current transition frame; Space toggles a file's mark and Escape
 * closes.
 */
using LanveNor.Properties;
using System;
using LanveNor.Main.MainProcess;
using LanveNor.Manager.FileIOManager;
using LanveNor.Ui.View;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using System.Drawing.Imaging;

namespace LanveNor
{
    /// <summary>
    /// スライドショー画面クラス.
    /// </summary>
    public class SlideshowScreen : Form
    {
        /// <summary>
        /// Used with Invoke so the worker thread runs execTimerStart on the UI thread, where the
        /// form and its timers may be touched.
        /// </summary>
        private delegate void TimerDelegate();
        private delegate void forceCloseDelegate();
        /// <summary>メインプロセスのインスタンス</summary>
        private static MainProcess m_mainProcess;
        /// <summary>ループ設定</summary>
        private static bool m_loopCheck;
        /// <summary>画面遷移設定</summary>
        public enum EmTransition
        {
            ZOOM = 0,   /// < 画像ズーム
            FADE,       /// < クロスフェード
            ROLL,       /// < ロールパネル
            PAGESCROLL, /// < ページスクロール
            DIAMOND     /// < ダイヤモンド
        }
        /// <summary>
        /// Static like m_loopCheck and m_duration, so the value is shared by every SlideshowScreen
        /// instance, and each constructor resets all three to their defaults.
        /// </summary>
        private static EmTransition m_transition;
        /// <summary>遷移時間</summary>
        private static int m_duration;
        /// <summary>プレビュー画像一覧</summary>
        private List<Image> m_imageList = new List<Image>();
        /// <summary>プレビュー画像ごとのCtmListViewItemインデックス</summary>
        private List<int> m_imageItemIndex = new List<int>();
        /// キーを押した場合の終了判定
        private bool bKeyEnd { get; set; }
        /// <summary>CtmListViewItemのリスト</summary>
        private List<CtmListViewItem> m_clvList;
        /// <summary>描画対象イメージ</summary>
        private Image m_currentImage = null;
        /// <summary>描画対象の直前イメージ</summary>
        private Image m_beforeImage = null;
        /// <summary>描画対象カウンター</summary>
        private int m_count = 0;
        /// <summary>描画対象の最大数</summary>
        private int m_count_max = 0;
        /// <summary>フレームカウンター</summary>
        private int m_frameCount = 0;
        /// <summary>１スライドにおけるフレーム数</summary>
        private const int FRAME_MAX = 10;
        /// <summary>マーク画像表示位置</summary>
        private int m_markPos = -1;
        /// <summary>ページスクロールサイズ</summary>
        private float m_pageChangePosition = 0;
        /// <summary>イメージ画像表示サイズ</summary>
        private SizeF m_imageDisplaySize = SizeF.Empty;
        /// <summary>ロールパネル画像表示サイズ</summary>
        private float m_dispRatioSlideRole = 1;
        /// <summary>バックグラウンドイメージ読み込み用</summary>
        private BackgroundWorker backWarker;

        /// <summary>必要なデザイナー変数</summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>表示切替タイマー</summary>
        private System.Windows.Forms.Timer durationTimer;
        /// <summary>画面遷移タイマー</summary>
        private System.Windows.Forms.Timer frameTimer;

        /// <summary>
        /// ループ設定.
        /// </summary>
        public bool loopCheck
        {
            // The properties read and write the static fields, so they must be set after the
            // constructor, which overwrites them, and before the first slide appears, when
            // execTimerStart reads transition and duration.
            get { return m_loopCheck; }
            set { m_loopCheck = value; }
        }

        /// <summary>
        /// 画面遷移設定.
        /// </summary>
        public EmTransition transition
        {
            get { return m_transition; }
            set { m_transition = value; }
        }

        /// <summary>
        /// 遷移時間.
        /// </summary>
        public int duration
        {
            get { return m_duration; }
            set { m_duration = value; }
        }

        /// <summary>
        ///  コンストラクタ.
        /// </summary>
        /// <param name="clvList">表示対象のリスト</param>
        public SlideshowScreen(List<CtmListViewItem> clvList)
        {
            // Creates the timers and wires the event handlers; nothing runs until the form is
            // shown and Load fires.
            InitializeComponent();

            // メンバ変数初期化
            this.m_clvList = clvList;
            m_mainProcess = MainProcess.getInstance();
            // The count starts from the item list here and is reduced to the number of loaded
            // previews once loading ends.
            m_count_max = m_clvList.Count;
            m_loopCheck = false;
            m_transition = EmTransition.PAGESCROLL;
            // Seconds; getDurationTimerInterval turns it into milliseconds for durationTimer.
            m_duration = 0;
        }

        /// <summary>
        /// 画面ロード
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SlideshowScreen_Load(object sender, EventArgs e)
        {
            // An empty list closes the form at once, with bKeyEnd set just as Escape sets it.
            if (m_clvList.Count <= 0)
            {
                // サムネールがなし
                bKeyEnd = true;
                this.Close();
                return;
            }

            // m_markPos -1 keeps the mark icon hidden until the first slide is held.
            m_count = 0;
            m_markPos = -1;
            // UserPaint with AllPaintingInWmPaint makes the form draw only from Paint, without a
            // separate background erase; together with DoubleBuffered this keeps transition frames
            // from flickering.
            this.SetStyle(ControlStyles.UserPaint, true);
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);

            // プレビュー画像の取得
            backWarker = new BackgroundWorker();
            backWarker.DoWork += backWarker_DoWork;
            // The worker has no completion handler; it starts the slideshow itself through Invoke.
            backWarker.RunWorkerAsync();
        }

        /// <summary>
        /// プレビュー画像の取得
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void backWarker_DoWork(object sender, DoWorkEventArgs e)
        {
            // bInvoke records that at least one preview was added, and bTimerStart that
            // execTimerStart already ran, so the fallback after the loop starts the slideshow only
            // once.
            bool bInvoke = false;
            bool bTimerStart = false;
            // The first slide is shown once the item at index 1 has been handled, so a second
            // slide is usually ready before the first one's time is up; lists of two or fewer
            // items wait for their last item instead.
            int nTimerStartItemCount = 2;

            // スライドショー画面にて表示される画像ファイルの長辺サイズ上限値
            float fMaxSize = 1000;

            // Items are handled in list order; m_imageItemIndex keeps each loaded preview's item
            // index, so a skipped item doesn't break the link between a slide and its item.
            for (int i = 0; i < m_clvList.Count; i++)
            {
                CtmListViewItem item = m_clvList[i];

                // プレビュー画像取得
                Image img = null;

                // bKeyEnd is set on the UI thread by Escape, an empty list or forceClose; checking
                // it before each step lets the worker stop soon after the form closes.
                if (bKeyEnd)
                {
                    break;
                }

                // Each preview gets up to five attempts with a 100 ms pause after each miss, so an
                // item whose preview never arrives costs about half a second and is then skipped.
                for (int ctmCount = 0; ctmCount < 5; ctmCount++)
                {
                    MainProcess.getInstance().getPreviewImage(item.imageFileInfoItem.imageFileInfo, ref img);
                    if (img != null)
                    {
                        // Rotation and mirroring follow the file's tag values; see rotateImage.
                        rotateImage(m_clvList[i].imageFileInfoItem.imageFileInfo, ref img);
                    }                    

                    // Checked inside the retry loop too, so a close during the waits ends the
                    // attempts.
                    if (bKeyEnd)
                    {
                        img.Dispose();
                        img = null;
                        break;
                    }

                    if (img != null)
                    {
                        // 取得Successしたらループを抜ける
                        break;
                    }
                    else
                    {
                        Thread.Sleep(100);
                    }
                }

                // A fetched image is released here on exit, since it never reaches m_imageList and
                // FormClosed won't see it.
                if (bKeyEnd)
                {
                    if (img != null)
                    {
                        img.Dispose();
                        img = null;                        
                    }
                    break;
                }

                if (img != null)
                {
                    // 受け取った画像ファイルが、表示用画像リサイズ上限サイズを超えていた場合、リサイズする
                    if ((img.Width > fMaxSize) || (img.Height > fMaxSize))
                    {
                        // Both sides are scaled by the same factor so that the longer side becomes
                        // 1000. For example, 4000x3000 gives 0.25 and a 1000x750 copy, and the
                        // original is disposed once it has been copied.
                        float fResizeRatio = fMaxSize / Math.Max(img.Width, img.Height);

                        float fImgWidth = (float)img.Width * fResizeRatio;
                        float fImgHeight = (float)img.Height * fResizeRatio;

                        Bitmap orgImg = new Bitmap(img, new Size((int)(fImgWidth), (int)(fImgHeight)));

                        img.Dispose();
                        img = null;
                        img = orgImg;
                    }

                    // Checked once more after the resize, which may be slow, before the image is
                    // handed to the lists.
                    if (bKeyEnd)
                    {
                        img.Dispose();
                        img = null;
                        break;
                    }

                    // Index and image are appended while the UI thread may already be reading the
                    // lists; durationTimer_Tick compares m_count with m_imageList.Count to wait
                    // for slides not added yet, and the Space handler bounds m_count by
                    // m_imageItemIndex.Count.
                    m_imageItemIndex.Add(i);
                    m_imageList.Add(img);
                    bInvoke = true;

                    // With five items execTimerStart runs when i is 1; with two items also at i =
                    // 1, the last index; with one item at i = 0. If the item at that index failed
                    // to load, nothing starts here and the fallback after the loop starts the
                    // slideshow once loading ends.
                    if (((nTimerStartItemCount < m_clvList.Count) && (i == (nTimerStartItemCount - 1))) ||
                        ((nTimerStartItemCount >= m_clvList.Count) && (i == m_clvList.Count - 1)))
                    {
                        Invoke(new TimerDelegate(execTimerStart));
                        bTimerStart = true;
                    }
                }
            }

            // From here on m_count_max is the number of loaded slides rather than items, which is
            // how durationTimer_Tick tells the last slide from one still loading.
            m_count_max = m_imageList.Count;

            // Covers a start index that failed to load while some other item loaded; if nothing
            // loaded, no slide is ever shown and the form stays black until it is closed.
            if((bInvoke) && (bTimerStart == false))
            {
                Invoke(new TimerDelegate(execTimerStart));
                bTimerStart = true;
            }
        }

        /// <summary>
        /// タイマースタートを実行
        /// </summary>
        private void execTimerStart()
        {
            // The first slide is a form-sized copy, so every later draw can place it at 0,0;
            // m_imageDisplaySize, used by the page-scroll, roll and diamond code, is taken from it
            // here and equals the form's size at this moment.
            m_currentImage = ResizeImage(m_imageList[0]);
            m_beforeImage = null;

            // For ZOOM and FADE m_imageDisplaySize is left as it was.
            if ((EmTransition.PAGESCROLL == m_transition) || (EmTransition.ROLL == m_transition))
            {
                m_imageDisplaySize = new SizeF(m_currentImage.Width, m_currentImage.Height);
            }
            else if(EmTransition.DIAMOND == m_transition)
            {
                m_imageDisplaySize = new SizeF(m_currentImage.Width, m_currentImage.Height);
            }

            Refresh();

            //次の描画処理へ
            frameTimer.Enabled = true;
            durationTimer.Interval = getDurationTimerInterval();
        }

        /// <summary>
        /// 指定された時間を返す
        /// </summary>
        /// <returns></returns>
        private int getDurationTimerInterval()
        {
            // Seconds to milliseconds: a duration of 5 gives 5000.
            return m_duration * 1000;
        }

        /// <summary>
        /// 強制終了
        /// </summary>
        private void forceClose()
        {
            // Same exit path as Escape: sets the flag the worker polls, then closes, which runs
            // FormClosed to stop the timers and free the images.
            bKeyEnd = true;
            this.Close();
        }

        /// <summary>
        /// スライドショー画面の各キー処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SlideshowScreen_KeyDown(object sender, KeyEventArgs e)
        {
            // キー処理
            if (e.KeyData == Keys.Escape)
            {
                //スライドショー画面の終了
                bKeyEnd = true;
                this.Close();
                return;
            }
            // Space toggles the mark of the slide at m_count; the tests in the condition below run
            // left to right, so the index lookups happen only after the bound check and the file
            // is changed only for an unlocked item, even mid-transition.
            if (e.KeyData == Keys.Space)
            {
                // Locked items cannot be marked, nor can anything before the first slide is
                // shown. During a transition the next frame repaints anyway, so Refresh is needed
                // only while a slide is held.
                if ((m_count < m_imageItemIndex.Count) && (!m_clvList[m_imageItemIndex[m_count]].Lock) && (markFileFunc()) && (durationTimer.Enabled == true))
                {
                    Refresh();
                }
            }
        }

        /// <summary>
        /// 画像ファイルにマーク付与処理
        /// </summary>
        /// <returns></returns>
        private bool markFileFunc()
        {
            // Returns true only when the tag is read, the write returns a nonzero tag id, and the
            // header update through MainProcess returns 0.
            bool bRet = false;

            ImageFileInfo fileInfo = null;
            uint tagValue = 0;

            // m_count is a slide index, so it is mapped to the item that produced that slide.
            int itemIndex = m_imageItemIndex[m_count];
            fileInfo = m_clvList[itemIndex].imageFileInfoItem.imageFileInfo;

            // ファイルのマーク情報取得
            if(FileIOUtility.getFileTagMarkValue(fileInfo, ref tagValue))
            {
                // マーク付与処理
                if ((tagValue & 1u) != 0)
                {
                    // Bit 0 is the mark and the other bits are kept: 7 clears to 6 here, and in
                    // the else branch 6 sets to 7.
                    tagValue = tagValue & ~1u;
                    // The item's Mark flag, which Paint reads for the icon, is flipped together
                    // with the bit, before the write below.
                    m_clvList[itemIndex].Mark = false;
                }
                else
                {
                    tagValue = tagValue | 1u;
                    m_clvList[itemIndex].Mark = true;
                }

                // A zero tag id skips the header write and leaves the result false; a nonzero id
                // and the new value are turned into an Ifd by the main window and written to the
                // image header.
                EmTagID tagID = FileIOUtility.setFileTagMarkValue(fileInfo, tagValue);
                if (tagID != 0)
                {
                    MainWindow mainWindow = MainWindow.GetInstance(null);
                    Ifd setIfd = mainWindow.setIfdTagHead((UInt32)tagID, tagValue);

                    if (m_mainProcess.setImageHeaderInfo(fileInfo, setIfd) == 0)
                    {
                        // マーク付与処理成功
                        bRet = true;
                    }
                }
            }

            return bRet;
        }


        /// <summary>
        /// リサイズ比取得
        /// </summary>
        /// <param name="image"></param>
        /// <returns></returns>
        private double ResizeRatio(Image image)
        {
            // Returns the scale for drawing the image as large as fits in the form's current size
            // while keeping its aspect ratio; factors above 1 enlarge small previews.
            double ratio = 1;
            double imgWidth = image.Width;
            double imgHeight = image.Height;

            int cx = Width;
            int cy = Height;

            if (image == null)
            {
                return ratio;
            }

            // Compares shapes: when the form is at least as wide for its height as the image,
            // height limits the scale. For example, 1000x750 on a 1920x1080 form gives 0.5625 ≤
            // 0.75, so the ratio is 1080/750 = 1.44 and the image is drawn at 1440x1080.
            if ((float)cy / cx <= imgHeight / imgWidth)
            {
                ratio = cy / imgHeight;
            }
            else
            {
                ratio = cx / imgWidth;
            }
            return ratio;
        }

        /// <summary>
        /// 描画開始座標
        /// </summary>
        /// <param name="image"></param>
        /// <param name="left"></param>
        /// <param name="top"></param>
        /// <param name="width"></param>
        /// <param name="height"></param>
        private void DrawStartPoint(Image image, ref int left, ref int top, ref int width, ref int height)
        {
            if (image == null)
            {
                return;
            }

            double ratio;
            double imgWidth = image.Width;
            double imgHeight = image.Height;

            int cx = Width;
            int cy = Height;

            // Outputs the fitted size and the top-left corner that centers it. Continuing the
            // 1440x1080 example on a 1920x1080 form, left = 960 - 720 = 240 and top = 0, while a
            // null image leaves all four values as they were passed in.
            ratio = ResizeRatio(image);
            width = (int)(imgWidth * ratio);
            height = (int)(imgHeight * ratio);
            top = (cy / 2) - (height / 2);
            left = (cx / 2) - (width / 2);
        }

        /// <summary>
        /// 表示する画像をリサイズする
        /// </summary>
        /// <param name="image"></param>
        /// <returns></returns>
        private Image ResizeImage(Image image)
        {
            if (image == null)
            {
                return null;
            }

            Image imgResize = null;
            int w = 0, h = 0;
            int top = 0;
            int left = 0;

            DrawStartPoint(image, ref left, ref top, ref w, ref h);

            int cx = Width;
            int cy = Height;

            // Every slide becomes a bitmap of exactly the form's size with the picture centered in
            // it, so the transition code can treat m_currentImage and m_beforeImage as full-screen
            // layers drawn at 0,0; the caller owns the result.
            imgResize = new Bitmap(cx, cy);
            Graphics imgTemp = Graphics.FromImage(imgResize);

            // ROLL, DIAMOND and ZOOM get a black background; for FADE and PAGESCROLL the margins
            // are left undrawn.
            if ((EmTransition.ROLL == m_transition) || (EmTransition.DIAMOND == m_transition) || (EmTransition.ZOOM == m_transition))
            {
                imgTemp.FillRectangle(Brushes.Black, 0, 0, cx, cy);
            }

            imgTemp.DrawImage(image, left, top, w, h);

            imgTemp.Dispose();
            return imgResize;
        }

        /// <summary>
        /// プレビュー画像の表示
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SlideshowScreen_Paint(object sender, PaintEventArgs e)
        {
            Graphics g = e.Graphics;

            // While durationTimer runs, the slide is held and drawn as it is; otherwise a
            // transition is running and the selected effect draws the frame for m_frameCount.
            if (durationTimer.Enabled == true)
            {
                g.DrawImage(m_currentImage, 0, 0);
            }
            else
            {
                switch (m_transition)
                {
                    case EmTransition.ZOOM: //ズーム画面遷移処理
                        if (m_currentImage != null)
                        {
                            ZoomImage(e, m_currentImage);
                        }
                        break;
                    case EmTransition.FADE:    //フェード画面遷移処理
                        if (m_currentImage != null)
                        {
                            // m_frameCount 0 to 10 maps to alpha 0.0 to 1.0, so the frame drawn at
                            // 10 shows the new slide fully opaque.
                            fadeImage(e, m_currentImage, m_frameCount * 0.1f);
                        }
                        break;
                    case EmTransition.ROLL:    //ロールパネル画面遷移処理
                        // DrawSlideChange and DrawPageChange check their own images.
                        DrawSlideChange(g);
                        break;
                    case EmTransition.PAGESCROLL:    //ページスクロール画面遷移処理
                        DrawPageChange(g);
                        break;
                    case EmTransition.DIAMOND:    //ダイヤモンド画面遷移処理
                        // DiaImage returns on a null image itself.
                        DiaImage(e, m_currentImage);
                        break;
                    default:
                        break;
                }
            }

            // The mark icon shows only on a held slide. m_markPos is set to the slide index when a
            // transition ends, and it is -1 before the first one ends and after a loop restart;
            // the icon is 16x16, centered horizontally, 11 pixels from the top.
            if ((m_markPos > -1) && (frameTimer.Enabled == false) && (m_clvList[m_imageItemIndex[m_markPos]].Mark == true))
            {
                // マーク画像描画
                Image markImage = Properties.Resources.ico_rv_mark1;
                e.Graphics.DrawImage(markImage
                                    , (Width / 2) - 8
                                    , 11, 16, 16);
            }
        }

        /// <summary>
        /// スライドショーの表示イメージを切り替えるタイマー(iterval:Durationで指定された秒数)
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void durationTimer_Tick(object sender, EventArgs e)
        {
            // Runs when a held slide's time is up: picks the next slide (or waits, loops or
            // closes), then hands over to frameTimer for the transition.
            bool endFlg = false;
            // The image that went out in the previous transition is no longer drawn, so it is
            // released before m_beforeImage is reused.
            if (m_beforeImage != null)
            {
                m_beforeImage.Dispose();
                m_beforeImage = null;
            }
            // m_count_max is the item count while loading and the loaded count afterwards, so this
            // branch means more slides may still come; if loading ends with fewer slides,
            // m_count_max drops and the else branch loops or closes instead.
            if (m_count < (m_count_max - 1))
            {
                // The next slide isn't in m_imageList yet: the tick is retried in 100 ms with the
                // current slide still shown, and the normal interval is restored once a slide is
                // taken.
                if (m_count >= (m_imageList.Count - 1))
                {
                    durationTimer.Enabled = (false);
                    durationTimer.Interval = (100);
                    durationTimer.Enabled = (true);
                    return;
                }
                m_count++;
                // The outgoing slide becomes m_beforeImage, the layer the transition draws from.
                m_beforeImage = m_currentImage;
                m_currentImage = ResizeImage(m_imageList[m_count]);
            }
            else
            {

                // Looping goes back to the first slide and clears m_markPos until the new
                // transition ends.
                if ((m_loopCheck == true))
                {
                    m_count = 0;
                    m_markPos = -1;
                    m_beforeImage = m_currentImage;
                    m_currentImage = ResizeImage(m_imageList[m_count]);
                }
                else
                {
                    endFlg = true;
                    // Close runs FormClosed, which stops both timers and disposes the images.
                    Close();
                }
            }

            // Without looping, each source preview is used once, so it is disposed right after
            // ResizeImage has made the form-sized slide from it; with looping the sources are kept
            // for the next pass.
            if ((endFlg == false) && (m_loopCheck == false))
            {
                if (m_count <= (m_imageList.Count - 1))
                {
                    Image image = m_imageList[m_count];
                    if (image != null)
                    {
                        image.Dispose();
                    }
                    m_imageList[m_count] = null;
                }
            }

            // Hand-over: the held slide stops, the frame timer starts at m_frameCount 0, and
            // Refresh paints that first frame at once.
            durationTimer.Interval = getDurationTimerInterval();
            durationTimer.Enabled = false;
            frameTimer.Enabled = true;

            Refresh();
        }

        /// <summary>
        /// 画像遷移処理のタイマー(interval:30[msec])
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void frameTimer_Tick(object sender, EventArgs e)
        {
            // 画面遷移のフレームレート
            if (m_frameCount < FRAME_MAX)
            {
                //ページスクロール画像表示位置更新
                if (m_transition == EmTransition.PAGESCROLL)
                {
                    // The fold moves a tenth of the display height per tick: on a 1080-high
                    // display that is 108 per frame, up to 972 at frame 9.
                    m_pageChangePosition = m_imageDisplaySize.Height / 10 * m_frameCount;
                    if (m_pageChangePosition > m_imageDisplaySize.Height)
                    {
                        m_pageChangePosition = 0;
                    }
                }

                //ロールパネル画像表示位置更新
                if (m_transition == EmTransition.ROLL)
                {
                    // The roll edge moves a tenth of the width per tick; if the ratio reaches 0
                    // the transition ends here, which can be before m_frameCount reaches
                    // FRAME_MAX, and the ratio goes back to 1 for the next slide.
                    m_dispRatioSlideRole = m_dispRatioSlideRole - 0.1f;
                    if (m_dispRatioSlideRole <= 0)
                    {
                        m_frameCount = 0;
                        m_markPos = m_count;
                        frameTimer.Enabled = (false);
                        durationTimer.Enabled = (true);
                        m_dispRatioSlideRole = 1;
                        Refresh();
                        return;
                    }
                }
                // Invalidate(false) queues a paint instead of painting at once, so the 30 ms timer
                // paces the frames.
                m_frameCount++;
                Invalidate(false);

            }
            else
            {
                // After FRAME_MAX frames (about 300 ms at the 30 ms interval) the slide is held:
                // m_markPos now allows the mark icon, durationTimer starts counting, and Refresh
                // draws the plain slide.
                m_frameCount = 0;
                m_markPos = m_count;
                frameTimer.Enabled = (false);
                durationTimer.Enabled = (true);
                if (m_transition == EmTransition.PAGESCROLL)
                {
                    // The fold is reset so the next page scroll starts from the corner.
                    m_pageChangePosition = 0;
                    Refresh();
                }
                else
                {
                    Refresh();
                }
            }
        }

        /// <summary>
        /// 画像メモリ解放、タイマーのストップ
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SlideshowScreen_FormClosed(object sender, FormClosedEventArgs e)
        {
            // durationTimerの停止
            durationTimer.Enabled = false;
            // frametimerの停止
            frameTimer.Enabled = false;
            // Timers stop first so no tick touches the images after they are disposed; entries
            // already nulled by durationTimer_Tick are skipped.
            if (m_imageList != null)
            {
                foreach (Image img in m_imageList)
                {
                    if (img != null)
                    {
                        img.Dispose();
                    }
                }
            }

            // m_currentImage and m_beforeImage are form-sized copies, not entries of m_imageList,
            // so each needs its own disposal.
            if (m_currentImage != null)
            {
                m_currentImage.Dispose();
                m_currentImage = null;
            }

            if (m_beforeImage != null)
            {
                m_beforeImage.Dispose();
                m_beforeImage = null;
            }
        }

        /// <summary>
        /// Zoomイメージのリサイズ
        /// </summary>
        /// <param name="e"></param>
        /// <param name="image"></param>
        public void ZoomImage(PaintEventArgs e, Image image)
        {
            if (image == null)
            {
                return;
            }

            double ratio = 1;
            double imgWidth = image.Width;
            double imgHeight = image.Height;

            int cx = Width;
            int cy = Height;

            // m_currentImage is already form-sized, so ResizeRatio gives 1 while the form keeps
            // its size, and the scale is 1/(11 - frame). That is 1/11 at frame 0, 1/2 at frame 9
            // and full size at frame 10, with the slide growing around the center.
            ratio = this.ResizeRatio(image) / (11 - m_frameCount);

            int newWidth = (int)(imgWidth * ratio);
            int newHeight = (int)(imgHeight * ratio);
            int top = (cy / 2) - (newHeight / 2);
            int left = (cx / 2) - (newWidth / 2);

            // While the new slide is below full size the old one stays behind it; at the last
            // frame only the new one is drawn.
            if (m_beforeImage != null && ratio < 1)
            {
                e.Graphics.DrawImage(m_beforeImage, 0, 0);
            }

            e.Graphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
            e.Graphics.DrawImage(image, left, top, newWidth, newHeight);
        }

        /// <summary>
        /// フェード処理
        /// </summary>
        /// <param name="e"></param>
        /// <param name="image"></param>
        /// <param name="alpha"></param>
        public void fadeImage(PaintEventArgs e, Image image, float alpha)
        {
            if (image == null)
            {
                return;
            }

            // Cross-fade: the old slide is drawn at 1 - alpha and the new one on top at alpha, for
            // example 0.7 and 0.3 at frame 3. At alpha 0 only the old slide is drawn, and at 1
            // only the new one.
            if (m_beforeImage != null && alpha < 1)
            {
                alphaImage(e, m_beforeImage, 1.0f - alpha);
            }
            if (0 < alpha)
            {
                alphaImage(e, image, alpha);
            }

        }

        /// <summary>
        /// ページスクロール描画処理
        /// </summary>
        /// <param name="g"></param>
        private void DrawPageChange(Graphics g)
        {
            // With no previous slide, as on the very first transition, nothing is drawn and the
            // form's black background shows until the slide is held.
            if (m_beforeImage == null)
            {
                return;
            }

            int cx = Width;
            int cy = Height;

            g.DrawImage(m_beforeImage, 0, 0);

            // The fold line runs from (0, height) to (width, 0), each leg being the scroll
            // position capped at the display size; at position 300 the revealed area is the
            // triangle (0,0), (0,300), (300,0).
            float height = m_pageChangePosition > m_imageDisplaySize.Height ? m_imageDisplaySize.Height : m_pageChangePosition;
            float width = m_pageChangePosition > m_imageDisplaySize.Width ? m_imageDisplaySize.Width : m_pageChangePosition;
            //点群作成
            PointF p1 = new PointF(0, 0);
            PointF p2 = new PointF(0, height);
            PointF p3 = new PointF(width, 0);
            PointF p4 = new PointF(0, 0);
            PointF p5 = new PointF(0, 0);
            // Once the position passes a side, p4 and/or p5 mark where the fold meets the far
            // edges, turning the triangle into a four- or five-sided region; a point still at
            // (0,0) counts as unused in the tests below.
            if (m_pageChangePosition > m_imageDisplaySize.Height)
            {
                if (m_imageDisplaySize.Height < m_imageDisplaySize.Width)
                {
                    p4 = new PointF(m_pageChangePosition - m_imageDisplaySize.Height, m_imageDisplaySize.Height);
                }
                else
                {
                    p5 = new PointF(m_imageDisplaySize.Width, m_pageChangePosition - m_imageDisplaySize.Width);
                }
            }
            if (m_pageChangePosition > m_imageDisplaySize.Width)
            {
                if (m_imageDisplaySize.Height < m_imageDisplaySize.Width)
                {
                    p5 = new PointF(m_imageDisplaySize.Width, m_pageChangePosition - m_imageDisplaySize.Width);
                }
                else
                {
                    p4 = new PointF(m_pageChangePosition - m_imageDisplaySize.Height, m_imageDisplaySize.Height);
                }
            }

            System.Drawing.Drawing2D.GraphicsPath clip = new System.Drawing.Drawing2D.GraphicsPath(System.Drawing.Drawing2D.FillMode.Winding);
            //クリッピング範囲指定
            if (p4 == PointF.Empty)
            {
                clip.AddPolygon(new PointF[] { p1, p2, p3 });
            }
            else if (p3.X < p4.X)
            {
                clip.AddPolygon(new PointF[] { p1, p2, p3, p4 });
            }
            else if (m_pageChangePosition > m_imageDisplaySize.Width)
            {
                clip.AddPolygon(new PointF[] { p1, p2, p4, p5, p3 });
            }
            else if (p2.X < p4.X)
            {
                clip.AddPolygon(new PointF[] { p1, p2, p4, p3 });
            }
            else
            {
                clip.AddPolygon(new PointF[] { p1, p2, p4, p3 });
            }
            // Inside the revealed region the new slide is drawn over black, so its undrawn margins
            // show black instead of the old slide.
            g.Clip = new Region(clip);
            g.FillRectangle(Brushes.Black, 0, 0, cx, cy);
            g.DrawImage(m_currentImage, 0, 0);

            g.ResetClip();
            // A display-sized gradient bitmap shades the turned-over page; the two rotate-flips
            // swap its width and height, which is why the offsets below subtract the height from x
            // and the width from y.
            Bitmap img = new Bitmap((int)m_imageDisplaySize.Width, (int)m_imageDisplaySize.Height);
            Graphics gimg = Graphics.FromImage(img);

            // グラデーション
            System.Drawing.Drawing2D.GraphicsPath gp = new System.Drawing.Drawing2D.GraphicsPath();
            gp.AddRectangle(gimg.VisibleClipBounds);
            System.Drawing.Drawing2D.PathGradientBrush pgb = new System.Drawing.Drawing2D.PathGradientBrush(gp);
            pgb.SurroundColors = new Color[] { Color.DarkGray, Color.DarkGray, Color.White, Color.White };

            gimg.FillRectangle(pgb, gimg.VisibleClipBounds);
            gimg.Dispose();

            img.RotateFlip(RotateFlipType.Rotate180FlipX);
            img.RotateFlip(RotateFlipType.Rotate90FlipX);

            //影の描画 影ができる場所（ページめくりするところ）
            clip = new System.Drawing.Drawing2D.GraphicsPath(System.Drawing.Drawing2D.FillMode.Winding);

            // Before the fold passes the bottom edge, the shadow is the mirror of the revealed
            // triangle across the fold line: at position 300 it is (300,0), (0,300), (300,300).
            if (m_pageChangePosition < m_imageDisplaySize.Height)
            {
                PointF p1r = new PointF(p3.X, p3.Y);
                PointF p2r = new PointF(p2.X, p2.Y);
                PointF p3r = new PointF(p2.X + p3.X, p3.Y + p2.Y);
                clip.AddPolygon(new PointF[] { p1r, p2r, p3r });
            }
            else
            {
                if (p5 != PointF.Empty)
                {
                    PointF p1r = new PointF(p2.X, p2.Y + (m_pageChangePosition - m_imageDisplaySize.Height));
                    PointF p2r = new PointF(p2.X, p2.Y + (m_pageChangePosition - m_imageDisplaySize.Height));
                    PointF p3r = new PointF(p3.X + (m_pageChangePosition - m_imageDisplaySize.Width), p3.Y);
                    PointF p4r = new PointF(p3.X + (m_pageChangePosition - m_imageDisplaySize.Width), p2.Y + (m_pageChangePosition - m_imageDisplaySize.Height));

                    clip.AddPolygon(new PointF[] { p1r, p2r, p4r, p3r });

                }
                else
                {
                    PointF p1r = new PointF(p2.X, p2.Y + (m_pageChangePosition - m_imageDisplaySize.Height));
                    PointF p2r = new PointF(p2.X, p2.Y + (m_pageChangePosition - m_imageDisplaySize.Height));
                    PointF p3r = new PointF(p3.X, p3.Y);
                    PointF p4r = new PointF(p3.X, p2.Y + (m_pageChangePosition - m_imageDisplaySize.Height));
                    clip.AddPolygon(new PointF[] { p1r, p2r, p4r, p3r });
                }

            }

            g.Clip = new Region(clip);
            if (p4 == PointF.Empty)
            {
                // Places the rotated gradient so its bottom-right corner lands on (p3.X, p2.Y),
                // the far corner of the shadow triangle; at position 300 on a 1920x1080 display it
                // is drawn at (-780, -1620).
                g.DrawImage(img, new PointF(p3.X - m_imageDisplaySize.Height, p2.Y - m_imageDisplaySize.Width));
            }
            else
            {
                if (p5 == PointF.Empty)
                {
                    g.DrawImage(img, new PointF(p3.X - m_imageDisplaySize.Height, p4.Y - m_imageDisplaySize.Width + (m_pageChangePosition - m_imageDisplaySize.Height)));
                }
                else
                {
                    g.DrawImage(img, new PointF(p5.X - m_imageDisplaySize.Height + (m_pageChangePosition - m_imageDisplaySize.Width), p4.Y - m_imageDisplaySize.Height + (m_pageChangePosition - m_imageDisplaySize.Width)));
                }
            }
            img.Dispose();

            // The clip is reset so later draws on this Graphics are not confined to the shadow
            // region.
            g.ResetClip();

        }

        /// <summary>
        /// ロールパネル画面遷移（スライド）描画処理
        /// </summary>
        /// <param name="g"></param>
        private void DrawSlideChange(Graphics g)
        {

            // The roll needs both slides, so on the first transition it draws nothing.
            if (m_currentImage == null || m_beforeImage == null)
            {
                return;
            }

            // The new slide is the bottom layer; the part of the old slide still to be rolled away
            // is drawn over it.
            g.DrawImage(m_currentImage, 0, 0);

            // Both rectangles start at x = W(1 - r): one is a strip a tenth of the width, mirrored
            // to look like the curling edge, and the other is the whole rest of the old slide to
            // its right. With W = 1920 and r = 0.7, both start at 576, the strip is 192 wide and
            // the rest 1344.
            RectangleF beforeClipRect = new RectangleF(m_beforeImage.Width * (1f - m_dispRatioSlideRole), 0, m_beforeImage.Width * 0.1f, m_beforeImage.Height);
            RectangleF currentClipRect = new RectangleF(m_beforeImage.Width * (1f - m_dispRatioSlideRole), 0, m_beforeImage.Width - m_beforeImage.Width * (1f - m_dispRatioSlideRole), m_beforeImage.Height);

            // The cast holds because m_beforeImage always comes from ResizeImage, which makes a
            // Bitmap.
            Bitmap bitmapBeforeClip = ((Bitmap)m_beforeImage).Clone(beforeClipRect, m_beforeImage.PixelFormat);


            bitmapBeforeClip.RotateFlip(RotateFlipType.RotateNoneFlipX);


            Bitmap bitmapCurrentClip = ((Bitmap)m_beforeImage).Clone(currentClipRect, m_beforeImage.PixelFormat);


            // Destination rectangles use m_imageDisplaySize, which matches the slide size while
            // the form keeps its size, so the pieces land at their source positions.
            RectangleF DrawCurrentImageRect = new RectangleF(m_imageDisplaySize.Width * (1f - m_dispRatioSlideRole), 0, m_imageDisplaySize.Width - m_imageDisplaySize.Width * (1f - m_dispRatioSlideRole), m_imageDisplaySize.Height);
            g.DrawImage(bitmapCurrentClip, DrawCurrentImageRect);

            RectangleF DrawBeforeImageRect = new RectangleF(m_imageDisplaySize.Width * (1f - m_dispRatioSlideRole), 0, m_imageDisplaySize.Width * 0.1f, m_imageDisplaySize.Height);
            g.DrawImage(bitmapBeforeClip, DrawBeforeImageRect);


            // Both clones are disposed here because this runs on every paint of the transition.
            bitmapCurrentClip.Dispose();
            bitmapCurrentClip = null;

            bitmapBeforeClip.Dispose();
            bitmapBeforeClip = null;

        }

        /// <summary>
        /// ダイヤモンド描画処理
        /// </summary>
        /// <param name="e"></param>
        /// <param name="image"></param>
        public void DiaImage(PaintEventArgs e, Image image)
        {
            if (image == null)
            {
                return;
            }

            SizeF s = SizeF.Empty;

            s.Width = (float)image.Width;
            s.Height = (float)image.Height;

            int cx = Width;
            int cy = Height;

            // The old slide is the background; the new one shows only inside a growing diamond.
            if (m_beforeImage != null)
            {
                e.Graphics.DrawImage(m_beforeImage, 0, 0);
            }

            double ratio = 1;
            double imgWidth = image.Width;
            double imgHeight = image.Height;

            // Same fit test as ResizeRatio, divided by 11 - frame as in ZoomImage; for a
            // form-sized slide this is 1/11 at frame 0 and 1 at frame 10.
            if ((float)cy / cx <= imgHeight / imgWidth)
            {
                ratio = cy / imgHeight / (11 - m_frameCount);
            }
            else
            {
                ratio = cx / imgWidth / (11 - m_frameCount);
            }

            // 拡大率の更新処理
            int newWidth = (int)(imgWidth * ratio * 2);
            // The diamond's bounding box is twice the scaled size and centered. At frame 10 on a
            // 1920x1080 form it is 3840x2160, whose sides pass through the form's corners, so the
            // new slide covers the whole form.
            int newHeight = (int)(imgHeight * ratio * 2);
            int top = (cy / 2) - (newHeight / 2);
            int left = (cx / 2) - (newWidth / 2);

            e.Graphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;

            //四角    
            int n = 4;
            // Vertices are the midpoints of the bounding box's sides: left, bottom, right, top.
            Point[] pts = {
            new Point(left, top + newHeight / 2),
            new Point(left + newWidth / 2, top + newHeight),
            new Point(left + newWidth, top + newHeight / 2),
            new Point(left + newWidth / 2, top)};

            byte[] bytes = new byte[n];
            for (int i = 0; i < n; i++)
            {
                // Each vertex is tagged as a line point, so the region is the straight-edged
                // diamond.
                bytes[i] = (byte)((int)System.Drawing.Drawing2D.PathPointType.Line | 1);
            }

            //クリッピング領域を設定する 
            System.Drawing.Drawing2D.GraphicsPath p = new System.Drawing.Drawing2D.GraphicsPath(pts, bytes);
            Region r = new Region(p);
            e.Graphics.Clip = r;
            // Source and destination are the same rectangle, so the slide is drawn unscaled at its
            // own position and only the clip gives the diamond shape.
            Rectangle src = new Rectangle(left, top, newWidth, newHeight);

            Rectangle dest = new Rectangle(src.X, src.Y, src.Width, src.Height);
            e.Graphics.DrawImage(image, dest, src, GraphicsUnit.Pixel);
        }

        /// <summary>
        /// 画像回転・反転処理
        /// </summary>
        /// <param name="fileInfo"></param>
        /// <param name="image"></param>
        public void rotateImage(ImageFileInfo fileInfo, ref Image image)
        {
            // Rotates and mirrors the preview in place with RotateFlip according to the file's tag
            // values.
            UInt32 detail = 0;

            // For JPEG and FPD the rotation comes from the header rotation tag; other
            // types use the orientation tag.
            if ((EmFileType.JPEG == fileInfo.FileType) || (EmFileType.NON == fileInfo.FileType))
            {
                fileInfo.getTagValue(EmTagID.TAG_HEAD_ROTATION, ref detail);
            }
            else
            {
                UInt16 valOrientation = 1;

                EmReturn ret = fileInfo.getTagValue(EmTagID.TAG_ORIENTATION, ref valOrientation);

                // ミラーリングを行っているかどうか
                if (EmReturn.OK == ret)
                {
                    // Four orientation values get a horizontal mirror first; the rotation switch
                    // below then uses the same value.
                    switch (valOrientation)
                    {
                        case (int)ExifOrientationIndex.TOP_LEFT_SIDE:
                        case (int)ExifOrientationIndex.LEFT_SIDE_TOP:
                        case (int)ExifOrientationIndex.LEFT_SIDE_BOTTOM:
                        case (int)ExifOrientationIndex.BOTTOM_RIGHT_SIDE:
                            image.RotateFlip(RotateFlipType.RotateNoneFlipX);
                            break;
                        default:
                            break;
                    }
                }

                // If reading the orientation fails, valOrientation keeps its initial value and
                // still feeds the switch below.
                detail = valOrientation;
            }

            // The cases mix values of two enumerations because detail holds either the rotation
            // tag or the orientation tag; a value matching no case leaves the image unrotated.
            switch (detail)
            {
                case (int)ExifOrientationIndex.RIGHT_SIDE_TOP:
                case (int)ExifOrientationIndex.TOP_LEFT_SIDE_INVER:
                case (int)RotateIndex.ROTATE_90: //90度
                    image.RotateFlip(RotateFlipType.Rotate90FlipNone);
                    break;
                case (int)ExifOrientationIndex.BOTTOM_RIGHT_SIDE_INVER:
                case (int)ExifOrientationIndex.LEFT_SIDE_BOTTOM_INVER:
                case (int)RotateIndex.ROTATE_180: //180度
                    image.RotateFlip(RotateFlipType.Rotate180FlipNone);
                    break;
                case (int)ExifOrientationIndex.LEFT_SIDE_TOP_INVER:
                case (int)ExifOrientationIndex.RIGHT_SIDE_BOTTOM:
                case (int)RotateIndex.ROTATE_270: //270度
                    image.RotateFlip(RotateFlipType.Rotate270FlipNone);
                    break;
            }

        }

        /// <summary>
        /// 不透明度設定
        /// </summary>
        /// <param name="e"></param>
        /// <param name="image"></param>
        /// <param name="alpha"></param>
        public void alphaImage(PaintEventArgs e, Image image, float alpha)
        {
            int imageWidth = 0, imageHeight = 0;
            int imageTop = 0;
            int imageLeft = 0;

            // For a form-sized slide this gives the full form rectangle, so the image is drawn
            // unscaled at 0,0.
            DrawStartPoint(image, ref imageLeft, ref imageTop, ref imageWidth, ref imageHeight);

            // The identity color matrix with Matrix33 set to alpha scales each pixel's alpha; for
            // example, 0.3 draws the slide at 30 percent opacity.
            ColorMatrix cm = new ColorMatrix();
            cm.Matrix00 = 1.0f;
            cm.Matrix11 = 1.0f;
            cm.Matrix22 = 1.0f;
            //Alpha値の設定
            cm.Matrix33 = alpha;
            cm.Matrix44 = 1.0f;
            ImageAttributes ia = new ImageAttributes();
            ia.SetColorMatrix(cm);


            //2で指定した透明度を設定で描画
            e.Graphics.DrawImage(image, new Rectangle(imageLeft, imageTop, imageWidth, imageHeight), 0, 0, image.Width, image.Height, GraphicsUnit.Pixel, ia);
        }

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースを破棄する場合は true</param>
        protected override void Dispose(bool disposing)
        {
            // The timers were created in components, so disposing the form also disposes them.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// デザイナー サポートに必要なメソッド
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.durationTimer = new System.Windows.Forms.Timer(this.components);
            this.frameTimer = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            // 
            // durationTimer
            // 
            this.durationTimer.Tick += new System.EventHandler(this.durationTimer_Tick);
            // 
            // frameTimer
            // 
            this.frameTimer.Interval = 30;
            this.frameTimer.Tick += new System.EventHandler(this.frameTimer_Tick);
            // 
            // SlideshowScreen
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.Black;
            this.ClientSize = new System.Drawing.Size(284, 262);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "SlideshowScreen";
            this.Text = "SlideshowScreen";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.SlideshowScreen_FormClosed);
            this.Load += new System.EventHandler(this.SlideshowScreen_Load);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.SlideshowScreen_Paint);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.SlideshowScreen_KeyDown);
            this.ResumeLayout(false);
        }

    }

}
